/*
 * A player bullet. It flies along its own up axis at speed on each physics step and destroys
 * itself once no camera renders it. When it touches an object tagged Shoot_Enemy, the result
 * depends on bulletType. A Through bullet keeps flying. An AOE bullet spawns a random explosion
 * for its level, scaled by that level, then destroys itself and posts CAMERA_SHAKE. Any other type
 * is destroyed on contact. EnemyManager reads attack to apply the damage of non-AOE bullets.
 */
using UnityEngine;

namespace Shoot
{
    public class BulletManager : MonoBehaviour
    {
        public Vector3 targetPoint;
        public float speed;
        public float attack;
        public BulletType bulletType = BulletType.Normal;
        public int level = 1;
        /// <summary>
        /// Looked up only in Start, and only for AOE bullets, so bulletType must already be AOE
        /// before Start runs.
        /// </summary>
        GameObject explosionParent;
        public Object explosion;

        // Start is called before the first frame update
        void Start()
        {
            if (bulletType == BulletType.AOE)
            {
                explosionParent = GameObject.FindGameObjectWithTag("Shoot_ExplosionParent");
            }
        }

        // Update is called once per frame
        void FixedUpdate()
        {
            transform.Translate(Vector3.up * Time.deltaTime * speed, Space.Self);

        }

        private void OnTriggerEnter2D(Collider2D other)
        {
            // 触发器消失和敌人消失
            if (other.CompareTag("Shoot_Enemy"))
            {

                switch (bulletType)
                {
                    // Nothing happens here, so the bullet passes through and can hit more enemies.
                    case BulletType.Through:
                    {
                        break;
                    }
                    case BulletType.AOE:
                    {
                        // Random.Range with int bounds excludes the upper bound, so any element of
                        // the level's array can be picked.
                        switch (level)
                        {
                            case 1:
                            {
                                explosion = PlayerManager.Instance.explosionLvl1[Random.Range(0, PlayerManager.Instance.explosionLvl1.Length)];
                                break;
                            }
                            case 2:
                            {
                                explosion = PlayerManager.Instance.explosionLvl2[Random.Range(0, PlayerManager.Instance.explosionLvl2.Length)];
                                break;
                            }
                            case 3:
                            {
                                explosion = PlayerManager.Instance.explosionLvl3[Random.Range(0, PlayerManager.Instance.explosionLvl3.Length)];
                                break;
                            }
                            // For any other level an error is logged, and explosion keeps whatever
                            // value it already holds.
                            default:
                                {
                                    Debug.LogError("爆炸等级超出范围！！");
                                    break;
                                }
                        }

                        GameObject obj = Instantiate(explosion, explosionParent.transform) as GameObject;
                        obj.transform.position = transform.position;
                        // Radius and scale both grow by 0.4 per level: level 1 gives 1.4, level 2
                        // gives 1.8 and level 3 gives 2.2.
                        obj.GetComponent<ExplosionManager>().radius = (float)(1 + 0.4 * level);
                        obj.transform.localScale = obj.transform.localScale * (float)(1 + 0.4 * level);
                        obj.GetComponent<ExplosionManager>().attack = attack;
                            // Destroy takes effect at the end of the frame, so the shake event
                            // below is still posted with this bullet as its sender.
                            Destroy(gameObject);

                        // Camera shake
                        EventManager.Instance.PostNotification(EVENT_TYPE.CAMERA_SHAKE, this);
                            break;
                    }

                        // Any type not handled above, including Normal, is destroyed on contact.
                        default:
                            Destroy(gameObject);
                            break;
                }


            }
        }

        private void OnBecameInvisible()
        {
            Destroy(gameObject);
        }
    }

}
