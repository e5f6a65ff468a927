/*
 * Fungus command that activates the chosen GameObject when the flowchart reaches it, then
 * continues to the next command.
 */
using UnityEngine;
using Fungus;

[CommandInfo("GameObject", 
			 "active gameObject", 
			 "active a gameObject")]
public class ActiveGameObject : Command
{
    public GameObject targetGo;
 
 
    public override void OnEnter()
    {
        targetGo.SetActive(true);
 
 
        Continue();
    }
 
 
    public override string GetSummary()
    {
        return "";
    }
}
