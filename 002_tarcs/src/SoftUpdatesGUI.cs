/*
 * A test MonoBehaviour that drives the updater through Unity's immediate-mode GUI. Start
 * initialises TeldatiaThread and creates the TordaRixUpdates instance, and each OnGUI call draws
 * the controls again. The update button starts a coroutine that polls IsWorking every frame and
 * then reports the result in the debug text. The progress labels read the shared ProgressInfo.
 * Loading picks a typed callback from the file's extension, and each callback shows, logs or plays
 * what arrives.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;

public class SoftUpdatesGUI : MonoBehaviour
{
    private string fileSubPath = string.Empty;
    private NodeType nodeType;
    private GameObject go = null;
    AudioSource audioSource;

    public string appId = "com.example.game.zhtw";
    public string nodeId = "2";

    private string debugMsg = string.Empty;

    /// <summary>
    /// Sizes come from screen height in Start. On a 1080 px screen, buttons are 324 px wide and
    /// 64.8 px tall, and rows step down 69.8 px.
    /// </summary>
    private float btnWidth, btnHeight, heightPlus;
    private Rect rectDebugText;

    private static Dictionary<string, int> cn;

    void Start()
    {
        TeldatiaThread.InitTeldatiaThread();

        Init();

        btnWidth = Screen.height * 0.3f;
        btnHeight = Screen.height * 0.06f;
        heightPlus = btnHeight + 5f;
        // The debug text fills the area to the right of the button column, starting 15 px past it.
        rectDebugText = new Rect(btnWidth + 15, 0, Screen.width - (btnWidth + 15), Screen.height);
    }

    void Init()
    {
        // Setting nodeId here replaces any Inspector value before the instance is created.
        nodeId = "2";
        TordaRixUpdates.CreateInstance(appId);
    }

    void OnGUI()
    {
        GUI.Label(rectDebugText, debugMsg);

        float height = 5f;
        float width = 5f;

        if (GUI.Button(new Rect(width, height, btnWidth, btnHeight), "Update Node"))
        {
            // Each click starts another coroutine; nothing here prevents a second click while an
            // update is running.
            StartCoroutine(UpdateNodeWithProgress());
        }

        // height is increased before each Rect is built, so every control after the first button
        // sits one row lower.
        fileSubPath = GUI.TextArea(new Rect(width, height += heightPlus, btnWidth, btnHeight), fileSubPath);
        nodeId = GUI.TextArea(new Rect(width, height += heightPlus, btnWidth, btnHeight), nodeId);

        ProgressData mProgressInfo = TordaRixUpdates.Instance.ProgressInfo;
        // The progress labels appear only once a run has set TotalCount above zero.
        if (mProgressInfo != null && mProgressInfo.TotalCount > 0)
        {
            // {0:#,0.00##} shows two to four decimals, so 0.5 prints as 0.50. {0:#,#,# bytes}
            // groups thousands, so 1234567 prints as 1,234,567 bytes and 0 shows no digits.
            GUI.Label(new Rect(width, height += heightPlus, btnWidth, btnHeight),
                mProgressInfo.FileName + ": " + string.Format("{0:#,0.00##}", mProgressInfo.FileProgress) +
                " (" + string.Format("{0:#,#,# bytes}", mProgressInfo.FileCurrentSize) + "/" + string.Format("{0:#,#,# bytes}", mProgressInfo.FileSize) + ")");

            // Speed is divided by 1000 and truncated to an int for the kb/s figure.
            GUI.Label(new Rect(width, height += heightPlus, btnWidth, btnHeight),
                "This Time Whole (" + mProgressInfo.CurrentCount + "/" + mProgressInfo.TotalCount +
                "): " + string.Format("{0:#,0.00##}", mProgressInfo.Progress) + "(" + string.Format("{0:#,#,# bytes}", mProgressInfo.CurrentSize) + "/" + string.Format("{0:#,#,# bytes}", mProgressInfo.TotalSize) + ") " + (int)(mProgressInfo.Speed / 1000f) + " kb/s");

            GUI.Label(new Rect(width, height += heightPlus, btnWidth, btnHeight),
                "Node Whole (" + mProgressInfo.NodeCurrentCount + "/" + mProgressInfo.NodeTotalCount +
                "): " + string.Format("{0:#,0.00##}", mProgressInfo.NodeProgress) + "(" + string.Format("{0:#,#,# bytes}", mProgressInfo.NodeCurrentSize) + "/" + string.Format("{0:#,#,# bytes}", mProgressInfo.NodeTotalSize) + ") ");
            
        }

        if (GUI.Button(new Rect(width, height += heightPlus, btnWidth, btnHeight), "Load Asset"))
        {
            if (fileSubPath == string.Empty)
            {
                debugMsg += "Please enter path in left text field.\n";
                return;
            }

            string tempPath = fileSubPath;
            // The extension is lower-cased, so .PNG matches .png. Any extension not listed falls
            // to default and nothing is loaded.
            string tempExtension = Path.GetExtension(tempPath).ToLower();
            switch (tempExtension)
            {
                case ".assetbundle":
                    TordaRixUpdates.Instance.LoadAsset(tempPath, new Action<AssetBundle>(LoadAssetBundle), nodeId, nodeType);
                    break;
                case ".bytes":
                    TordaRixUpdates.Instance.LoadAsset(tempPath, new Action<byte[]>(LoadBytes), nodeId, nodeType);
                    break;
                case ".txt":
                case ".csv":
                    TordaRixUpdates.Instance.LoadAsset(tempPath, new Action<string>(LoadText), nodeId, nodeType);
                    break;
                case ".png":
                case ".jpg":
                    TordaRixUpdates.Instance.LoadAsset(tempPath, new Action<Texture>(LoadTexture), nodeId, nodeType);
                    break;
                case ".mp3":
                case ".wav":
                    TordaRixUpdates.Instance.LoadAsset(tempPath, new Action<AudioClip>(LoadAudioClip), nodeId, nodeType);
                    break;
                default:
                    break;
            }
        }

        if (GUI.Button(new Rect(width, height += heightPlus, btnWidth, btnHeight), "Clear text"))
        {
            debugMsg = string.Empty;
        }

        if (GUI.Button(new Rect(width, height += heightPlus, btnWidth, btnHeight), "Clear Prefs"))
        {
            PlayerPrefs.DeleteAll();
        }

        if (GUI.Button(new Rect(width, height += heightPlus, btnWidth, btnHeight), "Exit"))
        {
            Application.Quit();
        }
    }

    /// <summary>
    /// Callback form of the update: the delegate appends success or failure to debugMsg when the
    /// updater calls it.
    /// </summary>
    void UpdateNode()
    {
        Action<bool> mResponse = delegate(bool iIsSuccess)
        {
            if (iIsSuccess)
            {
                debugMsg += "SoftUpdates is success.";
            }
            else
            {
                debugMsg += "SoftUpdates is fail.";
            }
        };

        TordaRixUpdates.Instance.UpdateNode(nodeId, nodeType, mResponse, 3, 30f);
    }

    /// <summary>
    /// Checks IsWorking once per frame and reads IsSuccess only after IsWorking turns false.
    /// </summary>
    IEnumerator UpdateNodeWithProgress()
    {
        TordaRixUpdates.Instance.UpdateNode(nodeId, nodeType, 3, 30f);

        while (TordaRixUpdates.Instance.IsWorking)
        {
            yield return null;
        }

        if (TordaRixUpdates.Instance.IsSuccess)
        {
            debugMsg += "SoftUpdates is success.";
        }
        else
        {
            debugMsg += "SoftUpdates is fail.";
        }
    }

    private void LoadText(string iText)
    {
        debugMsg += iText + "\n";
    }

    private void LoadTexture(Texture iTexture)
    {
        if (iTexture != null)
        {
            guiTexture.texture = iTexture;
        }
    }

    private void LoadAudioClip(AudioClip iAudioClip)
    {
        if (iAudioClip != null)
        {
            // The AudioSource is looked up on each call. The GameObject must carry one, or
            // PlayOneShot is called on null.
            this.audioSource = this.gameObject.GetComponent<AudioSource>();
            this.audioSource.PlayOneShot(iAudioClip);
        }
    }

    private void LoadAssetBundle(AssetBundle iAssetBundle)
    {
        if (iAssetBundle != null)
        {
            // Each test uses exact type equality, so a subclass of one of these types matches no
            // branch.
            UnityEngine.Object mainObject = iAssetBundle.mainAsset;
            if (mainObject.GetType().Equals(typeof(AudioClip)))
            {
                this.audioSource = this.gameObject.GetComponent<AudioSource>();
                this.audioSource.PlayOneShot((mainObject as AudioClip));
            }

            if (mainObject.GetType().Equals(typeof(Texture2D)))
            {
                guiTexture.texture = mainObject as Texture2D;
            }

            if (mainObject.GetType().Equals(typeof(GameObject)))
            {
                // Only one instance is kept: the previous one is destroyed before the new copy is
                // made.
                if (go != null)
                {
                    DestroyObject(go);
                }

                go = Instantiate(mainObject) as GameObject;
            }

            if (mainObject.GetType().Equals(typeof(TextAsset)))
            {
                TextAsset mTextAsset = mainObject as TextAsset;
                TeldatiaDebug.Log(mTextAsset.text);
            }

            // Unload(false) frees the bundle but keeps objects already loaded from it, so the
            // instance and the clip stay usable.
            iAssetBundle.Unload(false);
        }
    }

    private void LoadBytes(byte[] iBytes)
    {
        if (iBytes != null)
        {
            // Read data from the stream.
            MemoryStream ms = new MemoryStream(iBytes);
            // The reads must follow the layout the bytes were written in: a length-prefixed
            // string, a 4-byte int, then one byte. Shorter data makes BinaryReader throw.
            BinaryReader br = new BinaryReader(ms);

            debugMsg += br.ReadString() + "\n";
            debugMsg += br.ReadInt32() + "\n";
            debugMsg += br.ReadByte() + "\n";

            ms.Dispose();
            br.Close();
        }
    }
}
