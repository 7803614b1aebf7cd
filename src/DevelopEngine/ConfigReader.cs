/*
 * Parses a byte buffer as UTF-8 text into named sections of trimmed key/value strings. A single
 * read offset, mOffset, is shared by canRead, ReadLine and ReadDictionary, so the buffer is
 * consumed once from front to back; a second ReadDictionary call on the same reader returns an
 * empty result. ReadLine skips control bytes and cuts each line at CR or LF, and ReadDictionary
 * loops over those lines, tracking the current section from bracket headers.
 */
using UnityEngine;
using System.Text;
using System.Collections.Generic;

namespace DevelopEngine
{
    /// <summary>
    /// 数据解析类
    /// </summary>
    public class ConfigReader
    {
        byte[] mBuffer;
        /// <summary>
        /// Index of the next unread byte. It only moves forward and can end one past mBuffer.Length
        /// after the last line.
        /// </summary>
        int mOffset = 0;

        /// <summary>
        /// 构造配置读取器
        /// </summary>
        /// <param name="bytes"></param>
        public ConfigReader(byte[] bytes)
        {
            mBuffer = bytes;
        }

        /// <summary>
        /// 构造配置读取器
        /// </summary>
        /// <param name="asset"></param>
        public ConfigReader(TextAsset asset)
        {
            mBuffer = asset.bytes;
        }

        /// <summary>
        /// 没有到尾部
        /// </summary>
        public bool canRead { get { return mBuffer != null && mOffset < mBuffer.Length; } }

        /// <summary>
        /// 强制采用 UTF-8 编码转换读取内容
        /// </summary>
        static string ReadLine(byte[] buffer, int start, int count)
        {
            return System.Text.Encoding.UTF8.GetString(buffer, start, count);
        }

        /// <summary>
        /// 读取一行
        /// </summary>
        /// <returns></returns>
        public string ReadLine()
        {
            // Bytes below 32 (CR, LF, tab and other control codes) are skipped first, so blank
            // lines and leading tabs never produce a line, while spaces are kept.
            int max = mBuffer.Length;

            // 跳过不可见字符
            while (mOffset < max && mBuffer[mOffset] < 32) mOffset++;

            // 找到内容开始，然后查找结尾
            int end = mOffset;

            if (end < max)
            {
                for (; ; )
                {
                    if (end < max)
                    {
                        int ch = mBuffer[end++];

                        if (ch == '\n' || ch == '\r') break;
                    }
                    else
                    {
                        // With no line end found, end is pushed one past the buffer so that the
                        // shared count end - mOffset - 1 still covers the last byte.
                        ++end;
                        break;
                    }
                }

                // Example: for "ab\ncd", the first call stops after '\n' with end 3 and reads 2
                // bytes, "ab". The second call reaches end 5, bumps it to 6 and reads 2 bytes,
                // "cd".
                string line = ReadLine(mBuffer, mOffset, end - mOffset - 1);
                mOffset = end;
                return line;
            }

            // 全部读完
            mOffset = max;
            return null;
        }

        /// <summary>
        /// 读取为字符串字典
        /// </summary>
        public Dictionary<string, Dictionary<string, string>> ReadDictionary()
        {
            Dictionary<string, Dictionary<string, string>> val = new Dictionary<string, Dictionary<string, string>>();
            char[] mArraySplit = new char[] { '=' };
            // Keys that appear before any header go into a section named Config, which is created
            // only when its first key appears.
            string section = "Config";

            while (canRead)
            {
                string line = ReadLine();

                // canRead can still be true when only control bytes remain; ReadLine then returns
                // null.
                if (line == null) break;

                // Lines beginning with '*' are skipped as comments.
                if (line.StartsWith("*"))
                {
                    continue;
                }

                if (line.StartsWith("["))
                {
                    int end = line.IndexOf("]");

                    // The section name is the text between '[' and the first ']'. A repeated
                    // header reuses the existing dictionary, so the keys of both blocks merge.
                    section = line.Substring(1, end - 1);

                    if (!val.ContainsKey(section))
                    {
                        val.Add(section, new Dictionary<string, string>());
                    }

                    continue;
                }

                string[] arr;
                // Splits at the first '=' only, so "url = a=b" gives key "url" and value "a=b".
                // Lines without any '=' are ignored.
                arr = line.Split(mArraySplit, 2);

                if (arr.Length == 2)
                {
                    string key = arr[0].Trim();
                    string value = arr[1].Trim();

                    if (!val.ContainsKey(section))
                    {
                        val.Add(section, new Dictionary<string, string>());
                    }

                    // Because this is indexer assignment, a later duplicate key in the same
                    // section overwrites the earlier value.
                    val[section][key] = value;
                }
            }

            return val;
        }
    }
}
