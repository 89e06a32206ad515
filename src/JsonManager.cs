/*
 * Writes a string to a file and reads a file back into one string.
 */
using UnityEngine;
using System.IO;

public class JsonManager
{

	public void Save(string s_JsonData,string s_FilePath)
	{	
		StreamWriter writer;
		FileInfo t = new FileInfo(s_FilePath);
		if(!t.Exists)
		{
			writer = t.CreateText();
		}
		else
		{
			// An existing file is deleted first, so the new text fully replaces it.
			t.Delete();
			writer = t.CreateText();
		}


		writer.Write(s_JsonData);
		writer.Close();
	}

	public string Load(string s_FilePath)
	{
		string dataAsJson = "";
		string sStreamLine = "";

		// A missing file returns an empty string rather than failing.
		if(File.Exists(s_FilePath))
		{
			StreamReader r = new StreamReader(s_FilePath);

			do
			{
				sStreamLine = r.ReadLine();
				// Empty lines are dropped and the rest joined without newlines, so lines "{", "",
				// "}" load as "{}".
				if(sStreamLine != null && sStreamLine != "")
				{
					dataAsJson += sStreamLine;
				}
			}while(sStreamLine != null);
			r.Close();
		}


		return dataAsJson;

	}
}
