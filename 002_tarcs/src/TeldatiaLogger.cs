/*
 * Keeps a line-based log file under Application.persistentDataPath. The constructor creates the
 * file if it is missing, loads its lines into memory and opens it for appending. Write adds a line
 * to both the list and the file and flushes each time. CreateNew closes the writer, clears the
 * list and starts writing a file of the new name, truncating it if it already exists.
 */
using System.IO;
using System.Collections.Generic;


public class TeldatiaLogger
{

    //テキストファイルを開いて書き込み可能な状況にしておく
    private StreamWriter mWriter;

    //保存してあるログの内容を格納する配列
    private List<string> mLogs = new List<string>();

    //保存するファイル名
    private readonly string mFileName = string.Empty;

    public TeldatiaLogger(string iFileName)
    {
        mFileName = iFileName;
        Init(mFileName);

    }

    ~TeldatiaLogger()
    {
        Close();
    }

    public void Close()
    {
        if (mWriter != null)
        {
            mWriter.Close();
        }
    }


    void Init( string iFile )
    {

        string path = GetFullFilePath(iFile);

        //無かったらファイルを作っておく
        if (!File.Exists(path))
        {
            File.CreateText(path).Close();
        }

        {
            //テキストファイルを読み込んで
            StreamReader sr = File.OpenText(path);
            // Reads to end of file, one list entry per line, so GetLogs also returns lines written
            // in earlier runs.
            while (sr.Peek() != -1)
            {
                string line = sr.ReadLine();
                mLogs.Add(line);
            }
            sr.Close();
        }
        {
            //末尾に新たなログを書き込めるようにする
            mWriter = new StreamWriter(File.Open(path, FileMode.Append));

        }

    }

    public void Write(string iLog)
    {
        mLogs.Add(iLog);
        mWriter.WriteLine(iLog);
        // Flushing after every line keeps the file current even if the writer is never closed.
        mWriter.Flush();
    }

    public string[] GetLogs()
    {
        return mLogs.ToArray();
    }

    private string GetFullFilePath(string iFile)
    {
        return UnityEngine.Application.persistentDataPath + "/" + iFile;
    }


    //新たなファイルを作成する
    public void CreateNew(string iFile)
    {
        //作るファイル名をOutputしておく

        string sPath = GetFullFilePath(iFile);

        TeldatiaDebug.Log(sPath);


        //現状のを全部クローズ
        Close();

		mLogs.Clear ();

        //新しいファイルに書き込めるようにする
        mWriter = new StreamWriter(File.Open(sPath, FileMode.Create));


    }
}
