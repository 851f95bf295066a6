/*
 * Process-wide key-value store behind ISafeModule. CreateInstnace builds the single instance on
 * its first call and returns it on every call, while Instance stays null until that first call.
 * Entries live in a Hashtable keyed by string.
 */
using UnityEngine;
using System.Collections;

public class SafeManager : ISafeModule
{
    private Hashtable mSafe = null;

    private SafeManager ()
    {
        mSafe = new Hashtable ();
    }

    static ISafeModule mInstance = null;

    public static ISafeModule CreateInstnace ()
    {
        if (mInstance == null) {
            mInstance = new SafeManager ();
        }

        return mInstance;
    }

    public static ISafeModule Instance {
        get {
            return mInstance;
        }
    }

    public	bool ContainsKey (string iKey)
    {
        return mSafe.ContainsKey (iKey);
    }

    public	object Get (string iKey, object iDefaultValue = null)
    {
        
        // A key stored with a null value returns null, not the default.
        if (ContainsKey (iKey)) {
            return mSafe [iKey];
        }

        return iDefaultValue;
    }

    public	void Set (string iKey, object iObject)
    {
        // An existing key is removed first, and the recursive call then takes the Add path, so Set
        // overwrites the old value instead of throwing on a duplicate key.
        if (mSafe.ContainsKey (iKey)) {
            Remove (iKey);
            Set (iKey, iObject);
            return;
        }
       
        mSafe.Add (iKey, iObject);
    }

    public  void Remove (string iKey)
    {
        if (mSafe.ContainsKey (iKey)) {
            mSafe.Remove (iKey);
        }
    }

    public  void Clear ()
    {
        mSafe.Clear ();
    }
}
