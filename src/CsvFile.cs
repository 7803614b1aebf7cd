/*
 * A comma-separated table read from a text asset in Resources (the name without extension, as
 * the *DefManager classes pass it). Every non-blank line is a row, counted from 0, and cells are
 * counted from 0 too. A cell may be quoted ("a, b"), with "" standing for one quote mark inside,
 * so that text holding commas or line breaks stays in one cell. When hasHeader is true the first
 * row names the columns and is dropped; the managers pass false, so their tables have no header
 * row, and a row whose first cell is empty (id 0) is skipped by their parse methods.
 */
using UnityEngine;
using System.Text;
using System.Collections.Generic;

public class CsvFile
{
    private List<List<string>> m_rows = new List<List<string>>();

    /// <summary>
    /// 加载Csv文件并解析
    /// </summary>
    public bool load(string _path, bool _hasHeader)
    {
        m_rows.Clear();

        TextAsset asset = Resources.Load<TextAsset>(_path);
        if (asset == null)
        {
            return false;
        }

        string text = asset.text;
        List<string> row = new List<string>();
        StringBuilder cell = new StringBuilder();
        bool quoted = false;

        for (int i = 0; i < text.Length; i++)
        {
            char ch = text[i];
            if (quoted)
            {
                if (ch == '"' && i + 1 < text.Length && text[i + 1] == '"')
                {
                    cell.Append('"');
                    i++;
                }
                else if (ch == '"')
                {
                    quoted = false;
                }
                else
                {
                    cell.Append(ch);
                }
            }
            else if (ch == '"')
            {
                quoted = true;
            }
            else if (ch == ',')
            {
                row.Add(cell.ToString());
                cell.Length = 0;
            }
            else if (ch == '\n' || ch == '\r')
            {
                EndRow(row, cell);
                row = new List<string>();
            }
            else
            {
                cell.Append(ch);
            }
        }
        EndRow(row, cell);

        if (_hasHeader && m_rows.Count > 0)
        {
            m_rows.RemoveAt(0);
        }
        return true;
    }

    private void EndRow(List<string> row, StringBuilder cell)
    {
        row.Add(cell.ToString());
        cell.Length = 0;

        // 跳过空行
        if (row.Count > 1 || row[0].Length > 0)
        {
            m_rows.Add(row);
        }
    }

    public int GetRowCount()
    {
        return m_rows.Count;
    }

    /// <summary>
    /// 取得某行某列的数据，行末省略的单元格为空字符串
    /// </summary>
    public string GetDataByRowAndCol(int _row, int _col)
    {
        List<string> row = m_rows[_row];
        if (_col < row.Count)
        {
            return row[_col];
        }
        return string.Empty;
    }
}
