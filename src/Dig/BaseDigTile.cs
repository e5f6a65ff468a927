/*
 * Base for a diggable floor tile. It finds its own cell on the floor tilemap, reports clicks
 * through EventManager, and on a dig rolls one weighted item drop.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Tilemaps;

namespace Dig {
	public class BaseDigTile : MonoBehaviour {
		public ScriptableObject myObject;
		public List<int> probabilityList;
		public List<PackageItem> itemList;
		public Vector3Int myLoc;
		public Tilemap floorTile;
		public string tileName; 
		public bool isEmpty;

		public int consumeFood = 8;

		// Use this for initialization
		public virtual void Start () 
		{
			// The tilemap lookup and myLoc are computed only when no tilemap is assigned, so an
			// inspector-assigned floorTile leaves myLoc as serialized.
			if(floorTile==null)
			{
				floorTile = GameObject.FindWithTag("TileFloor").GetComponent<Tilemap>();
				myLoc = floorTile.WorldToCell(transform.position);
			}

		}

		public virtual void OnMouseUp() {
			EventManager.Instance.PostNotification(EVENT_TYPE.TILE_CLICKED, this);
		}

		public virtual void GetItem() {
			// Entries in probabilityList are percentage weights summed in order against a roll in
			// 0..99. For example, weights 30,50 give item 0 for rolls 0-29, item 1 for 30-79, and
			// no drop for 80-99.
			int randomNum = UnityEngine.Random.Range(0 , 100);
			int wantProbability = 0;
			for(int i = 0 ; i < probabilityList.Count ; ++ i ) {
				wantProbability += probabilityList[i];
				if(randomNum < wantProbability) {
					PassPackageItem tmp = new PassPackageItem(itemList[i] , 1);
					EventManager.Instance.PostNotification(EVENT_TYPE.GET_PACKAGE_ITEM , this , tmp);
					return;
				}
			}

		}
	}
}
