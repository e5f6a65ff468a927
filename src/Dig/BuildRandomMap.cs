/*
 * Rebuilds the dig floor when an ENTER_POS event names a spot different from the last one. It
 * clears the tilemap, places tiles according to the current spot's locNumDic and fills the
 * remaining cells with the empty tile. It then posts HAS_ENTER_DIFFERENT_MAP, sets the music
 * parameter and posts ADD_FOOD. Random placement and FillEmpty cover the same x -5..3, y -4..4
 * window, and the UIController found in Awake supplies the spot data.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine.Tilemaps;
using UnityEngine;

namespace Dig  {
	public class BuildRandomMap : MonoBehaviour , IListener {

		public RuleTile treeTile;
		public RuleTile rockTile;
		public RuleTile oreTile;
		public RuleTile waterTile;
		public RuleTile grassTile;
		public RuleTile meatTile;

		public RuleTile emptyTile;

		public Tilemap floorOneTile;


		public string lastEnterSpot;

		private List<RuleTile> tmpList;
		private UIController father;

		private MapSpotItem mapData;

		void Awake() {
			father = GameObject.FindWithTag("DigCtrl").GetComponent<UIController>();
		}

		// Use this for initialization
		void Start () {
			tmpList = new List<RuleTile>(){ rockTile , oreTile , waterTile , grassTile , treeTile};
			lastEnterSpot = "";
			EventManager.Instance.AddListener( EVENT_TYPE.ENTER_POS , this );
			PlayerPrefs.SetFloat("fmod_Global" , 5);
		}

		public void FillEmpty( RuleTile inTile ) {
			print("in fill empty");
			// Integer Random.Range excludes its upper bound, so these bounds match
			// BuildTargetTile's cells exactly: a 9x9 block.
			for(int i = -5 ; i < 4 ; ++i) {
				for(int j = -4 ; j < 5 ; ++ j) {
					Vector3Int pos = new Vector3Int(i , j , 0);
					print(string.Format("@@@@ the value getTile is : {0} " , floorOneTile.GetTile(pos)));
					if(floorOneTile.GetTile(pos) == null) {
						// Each cell gets its own instantiated copy rather than the shared rule
						// tile asset.
						RuleTile tmp = Instantiate(inTile);
						floorOneTile.SetTile(pos , tmp);
					}
				}
			}
		}

		public void ClearTile() {
			for(int i = -4 ; i < 5 ; ++i) {
				for(int j = -4 ; j < 5 ; ++ j) {
					Vector3Int pos = new Vector3Int(i , j , 0);
					floorOneTile.SetTile(pos , null);
				}
			}
		}

		public RuleTile GetTargetRuleTile( LOC_DESC loc ) {
			switch( loc ) {
				case LOC_DESC.Tree:
					return treeTile;

				case LOC_DESC.Rock:
					return rockTile;

				case LOC_DESC.Ore:
					return oreTile;

				case LOC_DESC.Grass:
					return grassTile;

				case LOC_DESC.Water:
					return waterTile;

				case LOC_DESC.Meat:
					return meatTile;

				default:
					return emptyTile;
			}
		}

		/// <summary>
		/// Turns an abundance level into how many tiles of that kind BuildMap places; any unlisted
		/// level places none.
		/// </summary>
		public int GetLocNum( NUMBER_OF_ITEM numDesc ) {
			switch( numDesc ) {
				case NUMBER_OF_ITEM.MANY:
					return 16;

				case NUMBER_OF_ITEM.MORE:
					return 12;

				case NUMBER_OF_ITEM.NORMAL:
					return 8;
					
				case NUMBER_OF_ITEM.LITTLE:
					return 3;

				case NUMBER_OF_ITEM.NONE:
					return 0;

				default:
					return 0;
			}
		}

		public void BuildMap() {

			// For each terrain kind, e.g. Rock with NORMAL, this places GetLocNum tiles (8 here)
			// of the matching rule tile. Kinds with no case of their own get emptyTile.
			foreach(KeyValuePair< LOC_DESC , NUMBER_OF_ITEM > kv in father.map.currentMapSpot.mapData.locNumDic) {
				RuleTile target = GetTargetRuleTile(kv.Key);
				int num = GetLocNum(kv.Value);
				for(int i = 0 ; i < num ; ++i ) {
					BuildTargetTile(target);
				}
			}

			print("before fill empty");
			FillEmpty(emptyTile);

		}

		public void BuildTargetTile(RuleTile targetTile) {
			Vector3Int pos;
			// Rerolls until it lands on a cell with no tile, so tiles placed earlier are never
			// overwritten.
			do {
				int x = UnityEngine.Random.Range(-5 , 4);
				int y = UnityEngine.Random.Range(-4 , 5);
				pos = new Vector3Int(x , y , 0);
			}while(floorOneTile.GetTile(pos) != null);

			RuleTile oneTile = Instantiate(targetTile);
			floorOneTile.SetTile(pos , oneTile);
		}

		IEnumerator NextTimeSetPostionInfo(Vector3Int inPos) {
			// Waits until the end of the frame before looking up the tile's instantiated object
			// and storing its cell in BaseDigTile.myLoc.
			yield return new WaitForEndOfFrame();
			floorOneTile.GetInstantiatedObject(inPos).GetComponent<BaseDigTile>().myLoc = inPos;
		}


		////////////// event /////////////
		public void OnEvent( EVENT_TYPE eventType , Component sender , UnityEngine.Object param = null   ) {
			switch( eventType ) {
				case EVENT_TYPE.ENTER_POS:
					EnterSpotCheck( ((PassString)param).str);
					break;
				
			}
		}

		public void EnterSpotCheck(string inStr) {
			// Re-entering the same spot does nothing. Only a new name triggers the rebuild, the
			// map-change notice, the music change and the food grant of 120.
			if(inStr != lastEnterSpot) {
				lastEnterSpot = inStr;
				floorOneTile.ClearAllTiles();
				BuildMap();
				EventManager.Instance.PostNotification( EVENT_TYPE.HAS_ENTER_DIFFERENT_MAP , this );
				ChangeMusic(father.map.currentMapSpot.mapData.mapIndex);
				PassInt foodCost = new PassInt(120);
				EventManager.Instance.PostNotification( EVENT_TYPE.ADD_FOOD , this , foodCost );
			}
		}

		public void ChangeMusic(int index) {

			// Maps the spot's mapIndex to the digEmo PlayerPrefs value; indices outside 0-6 leave
			// it unchanged.
			switch(index) {
				case 0:
				PlayerPrefs.SetFloat("digEmo" , 0);
				break;

				case 1:
				PlayerPrefs.SetFloat("digEmo" , 1);
				break;

				case 2:
				PlayerPrefs.SetFloat("digEmo" , 4);
				break;

				case 3:
				PlayerPrefs.SetFloat("digEmo" , 2);
				break;

				case 4:
				PlayerPrefs.SetFloat("digEmo" , 3);
				break;

				case 5:
				PlayerPrefs.SetFloat("digEmo" , 1);
				break;

				case 6:
					PlayerPrefs.SetFloat("digEmo" , 5);
					break;

			}
		}
	}
}
