/*
 * Plays the opening movie full screen at most once per run, then runs a callback supplied by the
 * caller. PlayFullScreenMovie(Action) creates a GameObject carrying this component when needed and
 * stores the callback on it. It then either starts native playback or, when the movie file is
 * missing, finishes at once. The end of playback is detected when the application resumes from
 * pause; the callback runs and the GameObject is destroyed.
 */
using System;
using System.IO;
using UnityEngine;

public class TeldatiaHandHeld : MonoBehaviour
{
    static TeldatiaHandHeld inst;
    static bool isPlayed;
    Action callback;

    private static readonly FullScreenMovieControlMode controlMode = FullScreenMovieControlMode.CancelOnInput;
    private static readonly FullScreenMovieScalingMode scalingMode = FullScreenMovieScalingMode.AspectFill;
    private static readonly string MovieName = "opening.mp4";
    public static string MoviePath { get { return TordaRixUpdatesConfig.MergeLocalFilePath(MovieName); } }
    public static bool IsMovieExists { get { return File.Exists(MoviePath); } }

    public static void PlayFullScreenMovie(Action callback)
    {
        // After one playback, later requests skip the movie and run the callback right away.
        if (isPlayed)
        {
            if (callback != null)
                callback();

            return;
        }

        if (inst == null)
        {
            GameObject go = new GameObject("MediaPlayerGameObject");
            inst = go.AddComponent<TeldatiaHandHeld>();
        }

        inst.callback = callback;

        if (IsMovieExists)
        {
            PlayFullScreenMovie(MoviePath);
        }
        else
        {
            inst.OnMovieFinishedOrCanceled();
        }
    }

    private static void PlayFullScreenMovie(string path)
    {
        // The flag is set only when a movie actually starts, so a missing file does not stop a
        // later attempt.
        isPlayed = true;
        Handheld.PlayFullScreenMovie(path, Color.black, controlMode, scalingMode);
    }

    void Start()
    {
        inst = this;
    }

    private void OnApplicationPause(bool pauseStatus)
    {
        // A resume, with pauseStatus false, is taken as the movie having ended or been canceled.
        if (!pauseStatus)
            OnMovieFinishedOrCanceled();
    }

    private void OnMovieFinishedOrCanceled()
    {
        if (callback != null)
            callback();

        Destroy(this.gameObject);
        inst = null;
    }
}
