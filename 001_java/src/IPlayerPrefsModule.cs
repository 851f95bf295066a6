/*
 * Declares a typed key-value preference store with paired setters and getters for scalars, arrays,
 * objects and the UnityEngine Vector3. It also deletes single keys or all account-bound records.
 * Every accessor takes an iIsBindAccount flag that defaults to true.
 */
using System;
using UnityEngine;


public interface IPlayerPrefsModule
{
    /// <summary>
    /// 删除所有与账号相关的
    /// </summary>
    void DeleteAllBindAccountRecord();

    /// <summary>
    /// 删除key
    /// </summary>
    /// <param name="iKey"></param>
    void DeleteKey(String iKey,bool iIsBindAccount=true);

    /// <summary>
    /// In the scalar pairs the flag is the last parameter, so callers can omit both the getter's
    /// default value and the flag.
    /// </summary>
    void SetInt(String iKey, Int32 iInt, bool iIsBindAccount=true);
    Int32 GetInt(String iKey, Int32 iDefaultValue = 0, bool iIsBindAccount=true);
    void SetFloat(String iKey, Single iFloat, bool iIsBindAccount=true);
    Single GetFloat(String iKey, Single iDefaultValue = 0, bool iIsBindAccount=true);
    void SetBool(String iKey, Boolean iBool, bool iIsBindAccount=true);
    Boolean GetBool(String iKey, Boolean iDefaultValue = default(Boolean), bool iIsBindAccount=true);
    void SetString(String iKey, String iString, bool iIsBindAccount=true);
    String GetString(String iKey, String iDefaultValue = null, bool iIsBindAccount=true);

    /// <summary>
    /// Unlike the void scalar setters, the object setter returns a Boolean.
    /// </summary>
    Boolean SetObject(String iKey, object iObject, bool iIsBindAccount=true);
    T GetObject<T>(String iKey, T iDefaultValue = default(T), bool iIsBindAccount = true);

    /// <summary>
    /// In the array setters the flag comes before the params array. So SetBoolArray("k", true,
    /// false) binds true to iIsBindAccount and stores the array {false}.
    /// </summary>
    bool SetBoolArray(String iKey, bool iIsBindAccount=true, params bool[] iBoolArray);
    bool[] GetBoolArray(String iKey, bool iDefaultValue=default(bool),Int32 iDefaultSize=0, bool iIsBindAccount=true);

    bool SetIntArray(String iKeyi,bool iIsBindAccount=true,params Int32[] iIntArray);
    Int32[] GetIntArray(String iKey, Int32 iDefaultValue=default(Int32),Int32 iDefaultSize=0, bool iIsBindAccount=true);

    bool SetFloatArray(String iKey, bool iIsBindAccount=true, params Single[] iFloatArray);
    Single[] GetFloatArray(String iKey, Single iDefaultValue=default(Single), Int32 iDefaultSize = 0, bool iIsBindAccount=true);

    bool SetByteArray(String iKey, bool iIsBindAccount=true, params Byte[] iByteArray);
    Byte[] GetByteArray(String iKey, Byte iDefaultValue=default(Byte), Int32 iDefaultSize = 0, bool iIsBindAccount=true);

    bool SetStringArray(String iKey, bool iIsBindAccount=true, params String[] iStringArray);
    /// <summary>
    /// This overload takes an explicit Char separator; GetStringArray takes a separator parameter
    /// as well.
    /// </summary>
    bool SetStringArray(String iKey, Char iSeparator,bool iIsBindAccount=true, params String[] iStringArray);
    String[] GetStringArray(String iKey, Char iSeparator= default(Char), String iDefaultValue=null, Int32 iDefaultSize = 0, bool iIsBindAccount=true);

    /// <summary>
    /// Unlike the other getters, GetVector3 takes no default-value parameter.
    /// </summary>
    bool SetVector3(string iKey,Vector3 iVector,bool iIsBindAccount = true);
    Vector3 GetVector3(string iKey,bool iIsBindAccount = true);
}
