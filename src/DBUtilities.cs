using System;
using UnityEngine;
using Boo.Lang.Runtime;
using Array = UnityScript.Lang.Array;

[Serializable]
public class DBUtilities : MonoBehaviour
{
    //This is like the Ruby Array Compact Method, it returns an array with all elements that evaluate to false removed
    public static Array Compact(Array arr)
    {
        var compacted = new Array();
        for (var i = 0; i < arr.length; i++)
        {
            // Uses UnityScript truthiness: null, false, zero and empty strings are dropped and
            // order is kept.
            if (RuntimeServices.ToBool(arr[i])) compacted.Push(arr[i]);
        }
        return compacted;
    }
    public virtual void Main()
    {
    }
}
