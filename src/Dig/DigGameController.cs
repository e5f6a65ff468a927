/*
 * Runs the dig screen's food and money counters and its dig info box. While the left mouse button
 * is held, the code raycasts into the scene. A single hit selects that tile and shows its drop
 * chances and food cost; no hit closes the box. ReallyDig deducts the cost, rolls the drop, clears
 * the tile's cell and destroys its object. Events adjust food, money and the dig-cost discount.
 */
using System.Collections.Generic;
using System;
using UnityEngine.Tilemaps;
using UnityEngine;
using UnityEngine.UI;

namespace Dig  {
	public class DigGameController : MonoBehaviour , IListener {
		public int foodNum;
		public int maxFood;  

		public int moneyNum;

		[Header("UI")]
		public UnityEngine.UI.Text foodText;
		public UnityEngine.UI.Text moneyText;

		/// <summary>
		/// Setting Food or Money also refreshes its Text, so changes should go through these
		/// properties rather than the fields.
		/// </summary>
		public int Food {
			get {
				return foodNum;
			}
			set {
				foodNum = value;
				foodText.text = foodNum.ToString();
			}
		}

		public int Money {
			get {
				return moneyNum;
			}
			set {
				moneyNum = value;
				moneyText.text = moneyNum.ToString();
			}
		}

		[Header("挖掘 信息框")]
		public List<UnityEngine.UI.Text> descList;
		public GameObject infoGo;
		public UnityEngine.UI.Button digBtn;
		public UnityEngine.UI.Text descText;

		public GameObject targetDigGo;

		private BuildRandomMap builer;

		void Awake() {
			GameObject.FindWithTag("DigCtrl").GetComponent<UIController>().gameControl = this;
		}

		// Use this for initialization
		void Start () {
			Food = maxFood;
			builer = GetComponent<BuildRandomMap>();
			digBtn.onClick.AddListener(ReallyDig);  
			DigInfoShow(false);
			EventManager.Instance.AddListener( EVENT_TYPE.TILE_CLICKED , this );
			EventManager.Instance.AddListener( EVENT_TYPE.ENTER_POS , this );
			EventManager.Instance.AddListener( EVENT_TYPE.ADD_FOOD , this);
			EventManager.Instance.AddListener( EVENT_TYPE.ADD_MONEY , this);
			EventManager.Instance.AddListener(EVENT_TYPE.ACTIVE_SKILL , this );

			CalcCamera();
		}

		void CalcCamera() {
			// Size is 10 times height*9 over width*16. For example, a 1080x1920 screen gives
			// 17280/17280 = 1 and size 10; a relatively taller screen gets a larger size.
			float ratio = Camera.main.pixelHeight * 9 / ( Camera.main.pixelWidth * 16.0f );
			Camera.main.orthographicSize = 10 * ratio;
		}

		/// <summary>
		/// This discount is subtracted from each tile's consumeFood. ACTIVE_SKILL values 11, 12 and
		/// 13 set it to 1, 2 and 3.
		/// </summary>
		public int subFoodConsume;
		// Update is called once per frame
		void Update () {
			// GetMouseButton is true on every frame the button is held, not only on the press.
			if(Input.GetMouseButton(0)) {
				RaycastHit[] objectHit = Physics.RaycastAll (Camera.main.ScreenPointToRay(Input.mousePosition));
				// Two or more overlapping hits are ignored and leave the box as it is.
				if(objectHit.Length == 1){
					TileClicked(objectHit[0].transform.gameObject);
				} else if(objectHit.Length == 0) {
					DigInfoShow(false);
				}
			}
		}

		void TileClicked(GameObject inGo) {
			BaseDigTile tmpTile = inGo.GetComponent<BaseDigTile>();
			TileClicked(tmpTile);
		}

		public void OnEvent( EVENT_TYPE eventType , Component sender , UnityEngine.Object param = null  ) {
			switch( eventType ) {
				case EVENT_TYPE.ENTER_POS:
					DigInfoShow(false);
					break;

				case EVENT_TYPE.ADD_FOOD:
					AddFood((PassInt)param);
					break;

				case EVENT_TYPE.ADD_MONEY:
					AddMoney((PassInt)param);
					break;

				case EVENT_TYPE.ACTIVE_SKILL:
					CheckSubConsume((PassInt)param);
					break;
			}
		}

		public void CheckSubConsume(PassInt inPass) {
			if(inPass.value == 11) {
				subFoodConsume = 1;
			} else if(inPass.value == 12) {
				subFoodConsume = 2;
			} else if(inPass.value == 13) {
				subFoodConsume = 3;
			}
		}

		public void AddFood(PassInt inPass) {
			Food = Food + inPass.value;

			PassString infoText = new PassString( string.Format("食物增加 {0}" , inPass.value));

			EventManager.Instance.PostNotification( EVENT_TYPE.SHOW_INFO , this , infoText);
		}
		public void AddMoney(PassInt inPass) {
			Money = Money + inPass.value;

			PassString infoText;

			if(inPass.value > 0) {
				infoText = new PassString( string.Format("金币增加 {0}" , inPass.value));	
			} else {
				infoText = new PassString( string.Format("金币减少 {0}" ,Mathf.Abs( inPass.value)));	
			}

			EventManager.Instance.PostNotification( EVENT_TYPE.SHOW_INFO , this , infoText);
		}

		public void TileClicked(BaseDigTile inTile) {
			print("receive tile clicked");
			if(inTile == null) return;
			// The object is fetched from the tilemap at the clicked tile's myLoc. Its isEmpty
			// flag, not inTile's, decides whether the dig button shows.
			targetDigGo = builer.floorOneTile.GetInstantiatedObject(inTile.myLoc);
			BuildDescList(inTile);
			descText.text = string.Format("{0} (挖掘消耗食物{1})" , inTile.tileName , GetReallyFood());
			// Food equal to the discounted cost is still enough to dig.
			if(GetReallyFood () > Food) {
				digBtn.GetComponentInChildren<UnityEngine.UI.Text>().text = "食物不够";
				digBtn.interactable = false;
			} else {
				digBtn.GetComponentInChildren<UnityEngine.UI.Text>().text = "挖掘";
				digBtn.interactable = true;
			}
			BaseDigTile tmpTile =  targetDigGo.GetComponent<BaseDigTile>();
			print(string.Format("@@@@ the value name and empty is : {0} {1}" , tmpTile.tileName , tmpTile.isEmpty));
			DigInfoShow(true);
			// Empty tiles show the info box without a dig button, overriding the DigInfoShow(true)
			// just above.
			if(tmpTile.isEmpty) {
				digBtn.gameObject.SetActive(false);
			} else {
				digBtn.gameObject.SetActive(true);
			}
		}

		public void ReallyDig() {
			if(targetDigGo == null) return;
			BaseDigTile tmpTile =  targetDigGo.GetComponent<BaseDigTile>();
			Food -= GetReallyFood ();
			// Food is spent before the drop roll, and GetItem yields nothing when the roll falls
			// past the tile's summed weights.
			tmpTile.GetItem();
			// Clearing the cell makes it free again for BuildTargetTile and FillEmpty.
			builer.floorOneTile.SetTile(tmpTile.myLoc , null);
			Destroy(targetDigGo);
			DigInfoShow(false);
		}

		public void DigInfoShow(bool isShow = false) {
			digBtn.gameObject.SetActive(isShow);
			infoGo.SetActive(isShow);
		}

		public int GetReallyFood() {
			return  targetDigGo.GetComponent<BaseDigTile>().consumeFood - subFoodConsume;
		}

		public void BuildDescList(BaseDigTile inTile) {
			descList.ForEach(x => x.gameObject.SetActive(false) );
			List<PackageItem> tmpList = inTile.itemList;
			for(int i = 0 ; i < tmpList.Count ; ++i) {
				// Requires descList to have at least as many Text slots as the tile has items;
				// leftover slots stay hidden after the reset above.
				descList[i].text = string.Format("获得 {0}  {1}%" , tmpList[i].itemName , inTile.probabilityList[i].ToString() );
				descList[i].gameObject.SetActive(true);
			}
			infoGo.transform.position = new Vector3(inTile.myLoc.x , inTile.myLoc.y , 100);
		}
	}
}
