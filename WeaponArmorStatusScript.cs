/*
 * Fills one label per player status with the new value, coloured by whether it is higher or lower
 * than the current one. Labels are indexed by the status enum value and sit in rows under a UIGrid
 * on this object. A status where both values are zero shows "-" in the shop, and elsewhere its row
 * is hidden and the grid re-laid out. SetPercentStatus does the same with a percent sign and first
 * reactivates the row.
 */
using UnityEngine;

public class WeaponArmorStatusScript : MonoBehaviour {

    /** 关于已装备的武器、防具、机甲状态属性*/
    public UILabel[] Status;

    public void SetStatus(CustomizePlayerStatus.PlayerStatus status, float currentValue, float newValue, bool isInShop)
    {
        if (status < CustomizePlayerStatus.PlayerStatus.StatusCount)
        {
            // FireRate values are inverted before comparing, e.g. 0.5 becomes 2, so a smaller raw
            // value shows as the larger, good one; float division by zero gives infinity rather
            // than throwing.
            if (status == CustomizePlayerStatus.PlayerStatus.FireRate){
                currentValue = 1.0f / currentValue;
                newValue = 1.0f / newValue;
            }

            if (Status[(int)status] != null)
            {
                string compareString = GetCompareString(currentValue, newValue, 
                                                        status == CustomizePlayerStatus.PlayerStatus.FireRate);
                if (currentValue != 0 || newValue != 0){
                    Status[(int)status].text = compareString;
                }else{                   
                    if(isInShop){
                        Status[(int)status].text = "-";
                    }else{
                        // SetStatus never reactivates this row, so it stays hidden until
                        // SetPercentStatus is called for the same status.
                        Status[(int)status].transform.parent.gameObject.SetActive(false);  
                        gameObject.GetComponent<UIGrid>().Reposition();
                    }
                }
            }
        }
    }
    

    public void SetPercentStatus(CustomizePlayerStatus.PlayerStatus status,
                                 float currentValue, float newValue, bool isInShop){        
        if (status < CustomizePlayerStatus.PlayerStatus.StatusCount)
        {
            if (status == CustomizePlayerStatus.PlayerStatus.FireRate){
                currentValue = 1.0f / currentValue;
                newValue = 1.0f / newValue;
            }
            
            if (Status[(int)status] != null){
                Status[(int)status].transform.parent.gameObject.SetActive(true);  
                gameObject.GetComponent<UIGrid>().Reposition();
                
                string compareString = GetCompareString(currentValue, newValue, 
                                                        status == CustomizePlayerStatus.PlayerStatus.FireRate);
               
                // With newValue 0 and a nonzero current value the text shows 0 without a percent
                // sign.
                if (newValue != 0){
                    //插入百分比
                    if (compareString.Contains(UIConstant.COLOR_POSTFIX)){
                        // The % goes three characters before the end of a coloured string and is
                        // appended to a plain one.
                        compareString = compareString.Insert(compareString.Length - 3, "%");
                    }                  
                    else{
                        compareString = compareString + '%';
                    }
                }
                if (currentValue != 0 || newValue != 0){
                    Status[(int)status].text = compareString;
                }else{                   
                    if(isInShop){
                        Status[(int)status].text = "-";
                    }else{
                        Status[(int)status].transform.parent.gameObject.SetActive(false);  
                        gameObject.GetComponent<UIGrid>().Reposition();
                    }
                }
                
            }
        }
    }

    /// <summary>
    /// Resets text only; rows hidden by the set methods stay hidden.
    /// </summary>
    public void ClearStatus()
    {
        foreach (var item in Status)
        {
            if (item != null)
            {
                item.text = "-";
            }
        }
    }

    public string GetCompareString(float currentValue, float newValue,
                                   bool needKeepDemical)
    {
        string prefix = string.Empty;
        string posiftx = string.Empty;
        string sValue = "-";
        // Equal values get no prefix or postfix and show just the new value.
        if (newValue > currentValue)
        {
            prefix = UIConstant.EQUIP_COMPARE_GOOD_PREFIX;
            posiftx = UIConstant.COLOR_POSTFIX;
            sValue = (newValue-currentValue).ToString();
        }
        else if (newValue < currentValue)
        {
            prefix = UIConstant.EQUIP_COMPARE_BAD_PREFIX;
            posiftx = UIConstant.COLOR_POSTFIX;
            sValue = (newValue-currentValue).ToString();
        }
        // Two fixed decimals, e.g. 2 gives "2.00" and 0.333 gives "0.33"; otherwise the default
        // float text, e.g. "12.5".
        if (needKeepDemical){
            return  prefix + newValue.ToString("#0.00") + posiftx;
        }else{
            return prefix + newValue + posiftx;
        }
    }


}
