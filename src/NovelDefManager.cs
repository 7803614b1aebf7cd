/*
 * Reads story text from the novel XML resource into a static dictionary keyed by section idx,
 * tracks the highest idx as the last chapter, and keeps a current chapter number, starting at 1,
 * that callers set and read.
 */
using UnityEngine;


using System.Collections.Generic;

public class NovelDefManager{	
	protected int m_max_chapter 	= 0;
    /// <summary>
    /// Static, so every instance and every call to initial share the same entries.
    /// </summary>
    protected static Dictionary<int, string> m_def = new Dictionary<int ,string>();  
	private static NovelDefManager _instance = null;
	public static NovelDefManager instance
    {
		get
        {
			if( _instance == null ){
				_instance = new NovelDefManager();
			}
			return _instance;
		}
	}

	/***
	 * 这里设置当前的章节数
	 */
	 
	private int currentChapter = 1;

	public int getCurrentChapter()
    {
		return currentChapter;
	}
	
	public void setCurrentChapter(int value)
    {
		currentChapter = value;
	}
	

	/// <summary>
	/// Initial Novel Define.
	/// </summary>
	public void initial(){

		StoryXML();
	}
	/// <summary>
	/// 读取剧情模式的XML
	/// </summary>
    private void StoryXML()
    {
		m_max_chapter = 0;

		string res = Resources.Load("novel").ToString();			
		XMLParser xmlParser = new XMLParser ();		
		XMLNode node = xmlParser.Parse (res);

		// Each section node under the first root element supplies an idx and a story attribute.
		XMLNodeList nodeList = node.GetNodeList( "root>0>section" );
		
		for(int ii = 0; ii < nodeList.Count; ii++)
		{
			XMLNode itemNode = (XMLNode) nodeList[ii];
			
			string strId = itemNode.GetValue( "@idx" );
			if( strId != null ){
				
				// int.Parse throws on a non-numeric idx; for a duplicate idx the first story is
				// kept.
				int iId = int.Parse(strId);
				
				if( !m_def.ContainsKey(iId) )
				{
			      string story = itemNode.GetValue( "@story" );
					
					m_def.Add( iId,story);
					
					if( m_max_chapter < iId ){
						m_max_chapter = iId;
					}
				}
			}
		}

	}
	
	public string getNovel( int _chapters){
		if( m_def.ContainsKey(_chapters)){
			return m_def[_chapters];
		}
		return null;
	}
	
	/// <summary>
	/// True for any chapter at or above the highest idx loaded, including every chapter when
	/// nothing was loaded and the maximum is 0.
	/// </summary>
	public bool isMaxChapter( int _chapters){
		if( _chapters < m_max_chapter ){
			return false;
		}
		return true;
	}
}
