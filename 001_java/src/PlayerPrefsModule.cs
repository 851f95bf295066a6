/*
 * Persists settings through Unity PlayerPrefs. By default each key is scoped to the current
 * account and server by prefixing the account, ip and port. Every scoped key written is recorded
 * in a list, itself saved under the scoped BIND_ACCOUNT_KEYS key, so DeleteAllBindAccountRecord
 * can later remove them together. Scalars go straight to PlayerPrefs, arrays and Vector3 go
 * through PlayerPrefsX, and objects are serialized with PacketUtility into a byte string. Passing
 * false for iIsBindAccount uses the raw key and leaves the list untouched.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;
using System;
using System.IO;
using System.Runtime.InteropServices;

public class PlayerPrefsModule : LogicBaseModule, IPlayerPrefsModule
{
    /// <summary>
    /// Byte arrays are stored as decimal values joined by this separator, and GetByteArray splits
    /// on its first character.
    /// </summary>
    const string mSeparator = "|";

    const string BIND_ACCOUNT_KEYS = "BIND_ACCOUNT_KEYS";
    private List<string> mBindAccountKeys;
    /// <summary>
    /// Loaded on first access and then cached for the module's lifetime.
    /// </summary>
    private List<string> BindAccountKeys
    {
        get
        {
            if (mBindAccountKeys == null)
            {
                mBindAccountKeys = new List<string>();
                // A GET lookup never reads BindAccountKeys, which keeps this lazy load from
                // calling itself.
                string[] cachedKeys = GetStringArray(BIND_ACCOUNT_KEYS);
                mBindAccountKeys.AddRange(cachedKeys);
            }
            return mBindAccountKeys;
        }
    }
    private void SetBindAccountKeys()
    {
        // The save goes through FormatKeyWithBindAccount with SET, so the list's own scoped key
        // joins the in-memory list on first save. DeleteAllBindAccountRecord later deletes that
        // key with the rest.
        SetStringArray(BIND_ACCOUNT_KEYS, true, BindAccountKeys.ToArray());
    }
    public void DeleteAllBindAccountRecord()
    {
        // Only keys recorded in the list are deleted; raw keys written with iIsBindAccount false
        // remain.
        foreach (string cachedKey in BindAccountKeys)
        {
            if (PlayerPrefs.HasKey(cachedKey))
            {
                PlayerPrefs.DeleteKey(cachedKey);
            }
        }
        BindAccountKeys.Clear();
    }
    private string FormatKeyWithBindAccount(string iKey, eRecordType iERecordType)
    {
        string mBindKey = string.Format("{0}{1}{2}:", dataCenter.account, LogicModule.ip, LogicModule.PORT.ToString());

        string mKey = string.Empty;
        //Data已經透過密碼帳號轉換過，不需再次轉換。
        if (iKey.StartsWith(mBindKey)) //防止重複加入BIND_ACCOUNT_KEYS
            mKey = iKey;
        else
        {
            mKey = string.Format("{0}{1}", mBindKey, iKey);
        }

        // SET adds the key to the list and DELETE removes it, each saving the list only when it
        // changes. GET leaves the list alone.
        if (iERecordType == eRecordType.SET && !BindAccountKeys.Contains(mKey))
        {
            BindAccountKeys.Add(mKey);
            SetBindAccountKeys();
        }
        if(iERecordType == eRecordType.DELETE && BindAccountKeys.Contains(mKey))
        {
            BindAccountKeys.Remove(mKey);
            SetBindAccountKeys();
        }
        return mKey;
    }
    public void DeleteKey(string iKey, bool iIsBindAccount = true)
    {
        // DELETE drops the key from the list even when no stored value exists.
        string mKey = iIsBindAccount ? FormatKeyWithBindAccount(iKey, eRecordType.DELETE) : iKey;
        if (PlayerPrefs.HasKey(mKey))
        {
            PlayerPrefs.DeleteKey(mKey);
        }
    }

    public void SetInt(string iKey, int iInt, bool iIsBindAccount = true)
    {
        PlayerPrefs.SetInt(iIsBindAccount ? FormatKeyWithBindAccount(iKey, eRecordType.SET) : iKey, iInt);
    }
    public int GetInt(string iKey, int iDefaultValue = 0, bool iIsBindAccount = true)
    {
        return PlayerPrefs.GetInt(iIsBindAccount ? FormatKeyWithBindAccount(iKey, eRecordType.GET) : iKey, iDefaultValue);
    }
    public void SetFloat(string iKey, float iFloat, bool iIsBindAccount = true)
    {
        PlayerPrefs.SetFloat(iIsBindAccount ? FormatKeyWithBindAccount(iKey, eRecordType.SET) : iKey, iFloat);
    }
    public float GetFloat(string iKey, float iDefaultValue = 0, bool iIsBindAccount = true)
    {
        return PlayerPrefs.GetFloat(iIsBindAccount ? FormatKeyWithBindAccount(iKey, eRecordType.GET) : iKey, iDefaultValue);
    }
    public void SetBool(string iKey, bool iBool, bool iIsBindAccount = true)
    {
        SetBoolArray(iKey, iIsBindAccount, iBool);
    }
    public bool GetBool(string iKey, bool iDefaultValue = false, bool iIsBindAccount = true)
    {
        // Asks for a one-element default array and returns its first entry, matching SetBool,
        // which stores a single-element array.
        return GetBoolArray(iKey, iDefaultValue, 1, iIsBindAccount)[0];
    }
    public void SetString(string iKey, string iString, bool iIsBindAccount = true)
    {
        PlayerPrefs.SetString(iIsBindAccount ? FormatKeyWithBindAccount(iKey, eRecordType.SET) : iKey, iString);
    }
    public string GetString(string iKey, string iDefaultValue = null, bool iIsBindAccount = true)
    {
        return PlayerPrefs.GetString(iIsBindAccount ? FormatKeyWithBindAccount(iKey, eRecordType.GET) : iKey, iDefaultValue);
    }

    public bool SetObject(string iKey, object iObject, bool iIsBindAccount = true)
    {
        using (MemoryStream mMemoryStream = new MemoryStream())
        using (BinaryWriter mBinaryStreamWriter = new BinaryWriter(mMemoryStream))
        {
            // The object is serialized by its runtime type; an empty result makes SetByteArray
            // return false, and nothing is stored.
            PacketUtility.ReadDataToStream(mBinaryStreamWriter, typeof(object), iObject.GetType(), iObject, false);
            byte[] mBytes = mMemoryStream.ToArray();
            bool hasSetDone = SetByteArray(iKey, iIsBindAccount, mBytes);
            return hasSetDone;
        }
    }
    public T GetObject<T>(string iKey, [Optional]T iDefaultValue, bool iIsBindAccount = true)
    {
        string mKey = iIsBindAccount ? FormatKeyWithBindAccount(iKey, eRecordType.GET) : iKey;
        if (PlayerPrefs.HasKey(mKey))
        {
            // T is created with Activator.CreateInstance and filled field by field, so T needs a
            // public parameterless constructor.
            T oGettedObject = Activator.CreateInstance<T>();
            // mKey is already scoped, and FormatKeyWithBindAccount returns prefixed keys
            // unchanged, so passing iIsBindAccount again does not prefix twice.
            byte[] mBytes = GetByteArray(mKey, 0, 0, iIsBindAccount);

            using (MemoryStream mMemoryStream = new MemoryStream(mBytes))
            using (BinaryReader mBinaryStreamReader = new BinaryReader(mMemoryStream))
            {
                int streamSize = Convert.ToInt32(mMemoryStream.Length);
                PacketUtility.ReadDataToFields(mBinaryStreamReader, typeof(object), typeof(T), oGettedObject, false);
            }
            return oGettedObject;
        }
        else
        {
            return iDefaultValue;
        }
    }
    //------------------
    #region Arrays Method
    public bool SetBoolArray(string iKey, bool iIsBindAccount = true, params bool[] iBoolArray)
    {
        return PlayerPrefsX.SetBoolArray(iIsBindAccount ? FormatKeyWithBindAccount(iKey, eRecordType.SET) : iKey, iBoolArray);
    }
    public bool[] GetBoolArray(string iKey, bool iDefaultValue = false, int iDefaultSize = 0, bool iIsBindAccount = true)
    {
        // A default size of 0 uses the PlayerPrefsX overload without defaults, while any other
        // size passes iDefaultValue and the size; the int and float getters below follow the same
        // rule.
        if (iDefaultSize == 0) return PlayerPrefsX.GetBoolArray(iIsBindAccount ? FormatKeyWithBindAccount(iKey, eRecordType.GET) : iKey);

        return PlayerPrefsX.GetBoolArray(iIsBindAccount ? FormatKeyWithBindAccount(iKey, eRecordType.GET) : iKey, iDefaultValue, iDefaultSize);
    }

    public bool SetIntArray(string iKey, bool iIsBindAccount = true, params int[] iIntArray)
    {
        return PlayerPrefsX.SetIntArray(iIsBindAccount ? FormatKeyWithBindAccount(iKey, eRecordType.SET) : iKey, iIntArray);
    }
    public int[] GetIntArray(string iKey, int iDefaultValue = 0, int iDefaultSize = 0, bool iIsBindAccount = true) {
        if (iDefaultSize == 0) return PlayerPrefsX.GetIntArray(iIsBindAccount ? FormatKeyWithBindAccount(iKey, eRecordType.GET) : iKey);

        return PlayerPrefsX.GetIntArray(iIsBindAccount ? FormatKeyWithBindAccount(iKey, eRecordType.GET) : iKey, iDefaultValue, iDefaultSize);
    }

    public bool SetFloatArray(string iKey, bool iIsBindAccount = true, params float[] iFloatArray)
    {
        return PlayerPrefsX.SetFloatArray(iIsBindAccount ? FormatKeyWithBindAccount(iKey, eRecordType.SET) : iKey, iFloatArray);
    }
    public float[] GetFloatArray(string iKey, float iDefaultValue = 0, int iDefaultSize = 0, bool iIsBindAccount = true)
    {
        if (iDefaultSize == 0) return PlayerPrefsX.GetFloatArray(iIsBindAccount ? FormatKeyWithBindAccount(iKey, eRecordType.GET) : iKey);

        return PlayerPrefsX.GetFloatArray(iIsBindAccount ? FormatKeyWithBindAccount(iKey, eRecordType.GET) : iKey, iDefaultValue, iDefaultSize);
    }

    public bool SetByteArray(string iKey, bool iIsBindAccount = true, params byte[] iByteArray)
    {
        // Empty input returns false without writing; otherwise {1, 20, 255} is stored as
        // "1|20|255", with no separator after the last value.
        if (iByteArray.Length == 0) return false;

        StringBuilder mSb = new StringBuilder();
        for (int i = 0; i < iByteArray.Length - 1; i++)
        {
            mSb.Append(iByteArray[i]);
            mSb.Append(mSeparator);
        }
        mSb.Append(iByteArray[iByteArray.Length - 1]);
        
        // A PlayerPrefs failure is reported as false rather than rethrown.
        try
        {
            PlayerPrefs.SetString(iIsBindAccount ? FormatKeyWithBindAccount(iKey, eRecordType.SET) : iKey, mSb.ToString());
        }
        catch (Exception)
        {
            return false;
        }
        return true;
    }
    public byte[] GetByteArray(string iKey, byte iDefaultValue = 0, int iDefaultSize = 0, bool iIsBindAccount = true)
    {
        byte[] mByteArray;

        string mKey = iIsBindAccount ? FormatKeyWithBindAccount(iKey, eRecordType.GET) : iKey;
        if (PlayerPrefs.HasKey(mKey))
        {
            // Each field is parsed as a decimal byte, so "1|20|255" comes back as {1, 20, 255}.
            string[] mArray = PlayerPrefs.GetString(mKey).Split(mSeparator[0]);
            mByteArray = new byte[mArray.Length];
            for (int i = 0; i < mArray .Length; i++)
            {
                mByteArray[i] =  Convert.ToByte(mArray[i]); 
            }
        }
        else
        {
            // A missing key yields iDefaultSize copies of iDefaultValue, which is an empty array
            // at the default size 0.
            mByteArray = new byte[iDefaultSize];
            for (int i = 0; i < iDefaultSize; i++)
            {
                mByteArray[i] = iDefaultValue;
            }
        }
        return mByteArray;
    }

    public bool SetStringArray(string iKey, bool iIsBindAccount = true, params string[] iStringArray)
    {
        return PlayerPrefsX.SetStringArray(iIsBindAccount ? FormatKeyWithBindAccount(iKey, eRecordType.SET) : iKey, iStringArray);
    }
    public bool SetStringArray(string iKey, char iSeparator, bool iIsBindAccount = true, params string[] iStringArray)
    {
        return PlayerPrefsX.SetStringArray(iIsBindAccount ? FormatKeyWithBindAccount(iKey, eRecordType.SET) : iKey, iSeparator, iStringArray);
    }
    public string[] GetStringArray(string iKey, char iSeparator = (char)0, string iDefaultValue = null, int iDefaultSize = 0, bool iIsBindAccount = true)
    {
        // A separator of (char)0 selects the PlayerPrefsX overloads without a separator, and a
        // default size of 0 selects those without defaults, giving four combinations.
        if (iDefaultSize == 0)
        {
            if (iSeparator == 0)
                return PlayerPrefsX.GetStringArray(iIsBindAccount ? FormatKeyWithBindAccount(iKey, eRecordType.GET) : iKey);
            return PlayerPrefsX.GetStringArray(iIsBindAccount ? FormatKeyWithBindAccount(iKey, eRecordType.GET) : iKey, iSeparator);
        }
        else
        {
            if (iSeparator == 0)
                return PlayerPrefsX.GetStringArray(iIsBindAccount ? FormatKeyWithBindAccount(iKey, eRecordType.GET) : iKey, iDefaultValue, iDefaultSize);
            return PlayerPrefsX.GetStringArray(iIsBindAccount ? FormatKeyWithBindAccount(iKey, eRecordType.GET) : iKey, iSeparator, iDefaultValue, iDefaultSize);
        }
    }
    #endregion
    //------------------
    #region Vector3
    public bool SetVector3(string iKey, Vector3 iVector, bool iIsBindAccount = true)
    {
        // Vectors go through PlayerPrefsX with the same key scoping.
        return PlayerPrefsX.SetVector3(iIsBindAccount ? FormatKeyWithBindAccount(iKey, eRecordType.SET) : iKey, iVector);
    }
    public Vector3 GetVector3(string iKey, bool iIsBindAccount = true)
    {
        return PlayerPrefsX.GetVector3(iIsBindAccount ? FormatKeyWithBindAccount(iKey, eRecordType.GET) : iKey);
    }
    #endregion
}
