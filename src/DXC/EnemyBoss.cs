using UnityEngine;
namespace DXC{
public class EnemyBoss : EnemyBase
{
      public int bossIndex;
    // Start is called before the first frame update
    void Start()
    {
        base.Start();
        
    }
  

    public override void Dead(){
        // A bossIndex of 0 plays no cut scene; the scene is found through its tag.
        if(bossIndex!=0){
            GameObject.FindWithTag("DXC_CutScene").GetComponent<CutSceneCtrl>().StartCutScene(bossIndex);
        }
    }

    


  
}
}
