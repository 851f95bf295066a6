/*
 * A marquee entry that exposes only a read-only word string.
 */
using UnityEngine;

public interface IMarqueesInfo
{
    string word { get; }
}
