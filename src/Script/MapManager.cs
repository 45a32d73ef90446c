/*
 * Resets every listed tree for a new round: clears its Tree.isFly flag, puts the tree top back at
 * a fixed local position and rotation, and shows it again.
 */
using System.Collections.Generic;
using UnityEngine;

public class MapManager : MonoSingleton<MapManager>
{
    //树
    public List<Transform> treeList;

    public void ReSetAllTrees()
    {
        for (int i = 0; i < treeList.Count; i++)
        {
            treeList[i].GetComponent<Tree>().isFly = false;
            Transform treeTop = treeList[i].GetComponent<Tree>().treeTop;
            treeTop.localPosition = new Vector3(0, 27.2f, 0);
            treeTop.localRotation = Quaternion.Euler(new Vector3(-90, 0, 0));
            treeTop.gameObject.SetActive(true);
        }
    }
}
