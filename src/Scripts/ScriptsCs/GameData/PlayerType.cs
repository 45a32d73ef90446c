/*
 * Per-player record kept in currentPlayerDic by id; it starts alive with length 3.
 */
using UnityEngine;

public class PlayerType
{
    public string id;
    public string name;
    public string job;
    public bool isAlive = true;
    public int length = 3;
}
