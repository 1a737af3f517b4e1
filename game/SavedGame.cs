/*
 * Holds saved game state, lives and last level, as a lazily loaded singleton stored as JSON under
 * the persistent data path. Instance reads the file on first access, or starts a new game when
 * there is no file. Save writes the JSON, pretty printed only in the editor, as UTF-16 text, and
 * Load reads it back with the same encoding.
 */
using UnityEngine;
using System;
using System.IO;
using JsonFx.Json;
using System.Text;



public class SavedGame
{
	#region Static properties and functions

	const string FILE_NAME = "bubasAdventure.game";
	const float VERSION = 1.0F;
	const string DEFAULT_LEVEL = "03StoryBeginsCutscenes0a";

	static SavedGame instance;

	#endregion Static properties and functions
    
	#region properties

	public float Version
	{
		get;
		private set;
	}

	public bool IsNewGame
	{
		get;
		private set;
	}
	
	int _lives = 0;
	public int Lives 
    { 
		get
		{
			return _lives;
		}
		set
		{
			if (_lives == value)
			{
				return;
			}
			_lives = value;
			// Negative values are stored as 0, so taking a life away at 0 leaves 0.
			if (_lives < 0)
			{
				_lives = 0;
			}
		}
	}

	public string LastLevelLoaded
	{
		get;
		set;
	}

	public SavedGame()
	{
		this.Version = VERSION;
	}

	#endregion properties

	#region public static functions

	public static SavedGame Instance
	{
		get
		{
			// Only the first access reads the disk; later accesses return the cached object, so
			// changes need a Save to persist.
			if (instance == null)
			{
				instance = Load();
			}

			return instance;
		}
	}

	#endregion public static functions

	#region public functions

	public void NewGame()
	{
		// Changes only the object in memory. IsNewGame stays true until the next Save clears it.
		this.Lives = 3;
		this.LastLevelLoaded = DEFAULT_LEVEL;
		this.IsNewGame = true;
	}


	#endregion public functions

	#region private static functions

	static string getFilePath()
	{
		string path = Path.Combine(Application.persistentDataPath, FILE_NAME);
		Log.Message("SavedGame FilePath: {0}", path);
		return path;
	}


	#endregion private static functions


	#region public functions

	public void Save()
	{
		this.IsNewGame = false;

		string path = getFilePath();
		
		string direcoryPath = Directory.GetParent(path).FullName;
		
		Log.Message("SaveGame Save to file '{0}'", path);
		
		
		// The folder is created if it is missing, before the file is opened for writing.
		if (!Directory.Exists(direcoryPath))
		{
			Directory.CreateDirectory(direcoryPath);
		}

		StringWriter writer = new StringWriter();
		
		JsonWriter jsonWriter = new JsonWriter(writer);
		if (Application.isEditor)
		{
			jsonWriter.Settings.PrettyPrint = true;
		}
		else
		{
			jsonWriter.Settings.PrettyPrint = false;
		}

		
		jsonWriter.Write(this);
		jsonWriter = null;

		string json = writer.ToString();
		
		// Passing false overwrites the file. Encoding.Unicode is UTF-16 and must match the reader
		// in Load.
		StreamWriter fileWriter = new StreamWriter(path, false, Encoding.Unicode);
		fileWriter.AutoFlush = true;
		fileWriter.Write(json);
		fileWriter.Flush();
		fileWriter.Close();
		fileWriter.Dispose();
		fileWriter = null;


	}

	
	static SavedGame Load()
	{
		SavedGame game = null;
		
		string path = getFilePath();
		
		Log.Message("SavedGame Load from file '{0}'", path);


		// With no file, a new game with 3 lives and the default level is returned, but nothing is
		// written until Save.
		if (File.Exists(path))
		{
			StreamReader streamReader = new StreamReader(path, Encoding.Unicode);
			string json = streamReader.ReadToEnd();
			streamReader.Close();
			streamReader.Dispose();
			streamReader = null;
			
			game = JsonReader.Deserialize<SavedGame>(json);
		}
		else
		{
			game = new SavedGame();
			game.NewGame();
		}
		
		return game;
	}
	#endregion public functions
}
