using UnityEngine;


/// <summary>
/// <novel_set>
/// 	<novel chapter_count="4" section_count="10" />
/// </novel_set>

/// <novel_data>
/// 	<!--chapter章节, section小节, items用掉的道具-->
/// 	<novel chapter="1" section="1" items="1:2,3:3,2:1,3:2,2:1,3:1,1:2" />
/// 	<novel chapter="1" section="2" items="2:2,1:1,3:3,2:2,2:1,3:1,1:2" />
/// 	<novel chapter="3" section="3" items="1:2,3:3,2:1,3:2,2:1,3:1,1:2" />
/// </novel_data>
/// </summary>

public class NovelDef
{
	public int m_chapter_count = 0;			// 剧情章节数量
	public int m_section_count = 0;			// 每章节小节数量

	public string m_novel;					// 剧情内容
	
	public Vector2 m_chapters;				// 章节数 X小节数 Y 
	
	//*********************************************************
	
	public NovelDef ()
	{
		
	}

	/// <summary>
	/// Parse the specified _file and _row.
	/// </summary>
	public bool parse( CsvFile _file, int _row)
	{
		string tStrTmp;
		
		int tColIdx = 0;
		
		//剧情章节数量
		tStrTmp = _file.GetDataByRowAndCol( _row, tColIdx++ );
		m_chapter_count = Misc.toInt( tStrTmp );
		if( m_chapter_count > 0 ){
			//小节数量
			tStrTmp = _file.GetDataByRowAndCol (_row, tColIdx++);
			m_section_count = Misc.toInt( tStrTmp );

			//剧情内容
			m_novel = _file.GetDataByRowAndCol (_row, tColIdx++);

			//章节数与小节数
			m_chapters = new Vector2( m_chapter_count, m_section_count );
			
			return true;
		}

		return false;
	}

}
