/*
 * Stores one sword's name, attack bonus, endurance and obtained flag. CardController spends
 * endurance per use, and RepairSword sets it back to maxEndurance. Endurance defaults to 4 of 4.
 */
using UnityEngine;

namespace DXC{
public class SwordData : MonoBehaviour
{
    public string itemName;
    public int addAttack;
    public int currentEndurance;
    public int maxEndurance;
    public bool isGet;
    public string swordDesc;

    public SwordData(string _name, int attack, int _currentEndurance=4, int _maxEndurance = 4, bool _isGet = false, string _desc=""){
        this.itemName = _name;
        this.addAttack = attack;
        this.currentEndurance = _currentEndurance;
        this.maxEndurance = _maxEndurance;
        this.isGet = _isGet;
        this.swordDesc = _desc;
    }

    public void RepairSword(){
        this.currentEndurance = this.maxEndurance;
    }
}
}
