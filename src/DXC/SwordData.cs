using UnityEngine;

namespace DXC{
/// <summary>
/// Created with new rather than as a component, so only its fields are used.
/// </summary>
public class SwordData : MonoBehaviour
{
    public string itemName;
    public int addAttack;
    public int currentEndurance;
    public int maxEndurance;
    public bool isGet;
    public string swordDesc;

    /// <summary>
    /// Endurance values default to 4 if left out.
    /// </summary>
    public SwordData(string _name, int attack, int _cE=4, int _mE = 4, bool _isGet = false, string _d=""){
        this.itemName = _name;
        this.addAttack = attack;
        this.currentEndurance = _cE;
        this.maxEndurance = _mE;
        this.isGet = _isGet;
        this.swordDesc = _d;
    }

    public void RepairSword(){
        this.currentEndurance = this.maxEndurance;
    }
}
}
