/*
 * At Start, rescales the shape of each listed particle system by the screen's height-to-width
 * ratio: x and z are divided by mult, and y is set to 1. StopEffect stops the given system.
 */
using UnityEngine;

namespace EvviNor
{
    public class CK_ParticleCtrl : MonoBehaviour {

        public ParticleSystem[] particles;
	// Use this for initialization
	void Start () {
            // Example: at 1920 by 1080, 0.5625 / 2.2222223 gives about 0.253, so the x and z
            // scales grow about fourfold.
            float mult=((float)Screen.height / Screen.width) / 2.2222223f;
            print("mult="+ mult);
  print(((float)Screen.height / Screen.width));
            print(string.Format("当前屏幕分辨率为{0}*{1}",Screen.width, Screen.height));
            for (int i=0;i< particles.Length;i++) {
                ParticleSystem.ShapeModule temp= particles[i].shape;
                temp.scale = new Vector3(temp.scale.x / mult,1,temp.scale.z / mult);
            }
	}
        public void StopEffect(ParticleSystem particle) {
            particle.Stop();
        }
 
    }
}
