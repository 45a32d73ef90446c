/*
 * Plain data holder with a name, a count and a shown flag.
 */
using UnityEngine;

public class KillInfoType
{
    public string deadName;
    public int num;
    public bool isShowed;
}
