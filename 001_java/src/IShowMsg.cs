/*
 * Declares one method that takes a Message to be shown.
 */
using UnityEngine;

public interface IShowMsg 
{
    void showMsg(Message msg);
}
