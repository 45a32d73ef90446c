/*
 * Shows a whole number as a row of digit images. Each child Image of this object takes the sprite
 * for one digit, picked from one of two sprite lists, and children beyond the digit count are
 * hidden.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class NumItem : MonoBehaviour
{
    public List<Sprite> styleList_1;

    public List<Sprite> styleList_2;

    public void CreatNum(int numValue, int style)
    {
        List<Sprite> styleList = null;
        // style must be 1 or 2, and each list must hold ten sprites indexed by digit value 0 to 9.
        switch (style)
        {
            case 1:
                styleList = styleList_1;
                break;
            case 2:
                styleList = styleList_2;
                break;
        }
        string numValueStr = numValue.ToString();
        char[] chars = numValueStr.ToCharArray();

        // Example: 305 with five children shows sprites 3, 0 and 5 on the first three children and
        // hides the last two. Digits past childCount are not shown, and numValue must not be
        // negative, since '-' cannot be parsed as a digit.
        for (int i = 0; i < transform.childCount; i++)
        {
            Image tempImg = transform.GetChild(i).GetComponent<Image>();
            if (i < chars.Length)
            {
                tempImg.gameObject.SetActive(true);
                int value = int.Parse(chars[i].ToString());
                tempImg.sprite = styleList[value];
            }
            else
            {
                tempImg.gameObject.SetActive(false);
            }
        }
    }
}
