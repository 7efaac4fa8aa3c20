/*
 * Saves and loads one string in a file in a platform-specific folder. Both methods get their path
 * from pathForDocumentsFile, which picks the folder by platform.
 */
using UnityEngine;
using System.IO;

public class SaveXml : MonoBehaviour {

	public void writeStringToFile(string str, string filename)
	{
		string path = pathForDocumentsFile(filename);
		// FileMode.Create replaces any file that already exists at the path.
		FileStream file = new FileStream(path, FileMode.Create, FileAccess.Write);
		StreamWriter sw = new StreamWriter(file);
		
		// WriteLine adds a newline, and readStringFromFile reads back only the first line, so
		// multi-line text comes back cut off.
		sw.WriteLine(str);
		
		sw.Close();
        file.Close();
	}
	
	// Reading file content to string.
	public string readStringFromFile(string filename)
	{
		string path = pathForDocumentsFile(filename);
		// If that file doesn't exist, return null.
		if (File.Exists(path))
		{
			FileStream file = new FileStream(path, FileMode.Open, FileAccess.Read);
	        StreamReader sr = new StreamReader(file);

	        string result = sr.ReadLine();
	
	        sr.Close();
	        file.Close();
			
			return result;
		}
		else
		{
			return null;
		}
	}
	
	// Returns readable absolute file path which is kept in user's persistent storage for the specific game.
	public static string pathForDocumentsFile(string filename)
	{
        
        if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
		    // Drops the last 5 characters of dataPath, then its last segment, and adds Documents:
		    // "/a/b/App.app/Data" becomes "/a/b/Documents/filename".
		    string path = Application.dataPath.Substring(0, Application.dataPath.Length - 5);
            path = path.Substring(0, path.LastIndexOf('/'));
            return Path.Combine(Path.Combine(path, "Documents"), filename);
		}
		else if(Application.platform == RuntimePlatform.Android)
		{
		    string path = Application.persistentDataPath;
            // Uses the parent folder of persistentDataPath; a path with no '/' makes Substring
            // throw.
            path = path.Substring(0, path.LastIndexOf('/'));
            return Path.Combine(path, filename);
		}
		
		string pathdefault = Application.dataPath;
            // Uses the parent folder of dataPath.
            pathdefault = pathdefault.Substring(0, pathdefault.LastIndexOf('/'));
            return Path.Combine(pathdefault, filename);
	}
}
