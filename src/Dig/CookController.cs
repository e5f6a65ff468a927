/*
 * A cooking panel that turns package items into food. Start builds six recipes as item-to-count
 * dictionaries, and each menu button shows its recipe through ShowMenuDesc, which records
 * currentCookIndex for Cook. Cook consumes the ingredients and posts ADD_FOOD. ACTIVE_SKILL events
 * change the number of shown recipes and the yield multiplier.
 */
using System.Collections.Generic;
using System;
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Tilemaps;

namespace Dig {
	public class CookController : GameUIBase {

		public List<GameObject> operateGameObjectList;

		public List<bool> unlockSkillList;

		/// <summary>
		/// These are the yield multipliers. Index 0 applies by default; skills 24 and 25 switch to
		/// the other two.
		/// </summary>
		public List<float> multiList = new List<float>(){1 , 1.25f , 1.5f};

		/// <summary>
		/// This list is indexed in step with menuNameList and getFoodNum: entry i lists the items
		/// and counts that recipe i consumes.
		/// </summary>
		public List<Dictionary<PackageItem , int>> foodConsume;

		public List<int> getFoodNum;

		/// <summary>
		/// This is how many menu buttons OnEnable shows, counted from the start of
		/// operateGameObjectList.
		/// </summary>
		public int menuNum;

		private List<string> menuNameList;

		public int currentCookIndex;
		public float currentMulit;

		void Awake() {
			base.Awake();
			father.cook = this;
			menuNameList = new List<string>(){"烤小鱼" , "烤大鱼" , "烤小肉" , "烤大肉" , "海陆小餐" , "海陆大餐" };
			menuNum = 2;
			currentMulit = multiList[0];
		}

		// Use this for initialization
		void Start () {
			unlockSkillList = new List<bool>(){ false , false , false };
			// Ingredients are looked up by package index. The four items feed six recipes, and the
			// last two recipes each take two items.
			PackageItem fishSmall = father.package.GetTargetIndexPackageItem( 10 );
			PackageItem fishBig = father.package.GetTargetIndexPackageItem( 11 );
			PackageItem meatSmall = father.package.GetTargetIndexPackageItem( 16 );
			PackageItem meatBig = father.package.GetTargetIndexPackageItem( 17 );
			foodConsume = new List<Dictionary<PackageItem, int>>();
			Dictionary<PackageItem , int> smallFish = new Dictionary<PackageItem, int>(){
				{ fishSmall , 1},
			};
			Dictionary<PackageItem , int> bigFish = new Dictionary<PackageItem, int>(){
				{ fishBig , 1},
			};
			Dictionary<PackageItem , int> smallMeat = new Dictionary<PackageItem, int>(){
				{ meatSmall , 1},
			};
			Dictionary<PackageItem , int> bigMeat = new Dictionary<PackageItem, int>(){
				{ meatBig , 1},
			};
			Dictionary<PackageItem , int> smallSea = new Dictionary<PackageItem, int>(){
				{ fishSmall , 1},
				{ meatSmall , 1}
			};
			Dictionary<PackageItem , int> bigSea = new Dictionary<PackageItem, int>(){
				{ fishBig , 1},
				{ meatBig , 1}
			};
			foodConsume.Add(smallFish);
			foodConsume.Add(bigFish);
			foodConsume.Add(smallMeat);
			foodConsume.Add(bigMeat);
			foodConsume.Add(smallSea);
			foodConsume.Add(bigSea);

			for(int i = 0 ; i < operateGameObjectList.Count ; ++i){
				// Copying i into a local gives each lambda its own index. Capturing the for-loop
				// variable directly would make every button use its final value.
				int tmpInt = i;
				GameObject oneGo = operateGameObjectList[i];
				print("build button");
				oneGo.GetComponent<Button>().onClick.AddListener(()=> ShowMenuDesc(tmpInt));
			}

			operateBtn.onClick.AddListener( Cook );
			EventManager.Instance.AddListener( EVENT_TYPE.ACTIVE_SKILL , this );
		}

		public void Init() {
		}

		public void OnEnable() {
			base.OnEnable();
			// Hides every button first, so a changed menuNum takes effect on the next enable.
			operateGameObjectList.ForEach(x => x.gameObject.SetActive(false));
			for(int i = 0 ; i < menuNum ; ++i) {
				operateGameObjectList[i].SetActive(true);
			}
		}

		public override void Close() {
			father.CloseCook();
		}

		public void ShowMenuDesc(int index) {
			print(string.Format("@@@@ the value show menu desc is : {0} " , index));

			Dictionary<PackageItem,int> tmpDic = foodConsume[index];
			// Yield is truncated after scaling; for example, a base of 10 with multiplier 1.25
			// gives 12.
			int num = (int)(getFoodNum[index] * currentMulit);

			string desc = menuNameList[index] + "\n效果: \n 增加 " + num.ToString() + "食物 \n";
			desc += "消耗:\n " ;
			foreach(KeyValuePair<PackageItem , int> kv in tmpDic) {
				desc += kv.Key.itemName.ToString() + " X" + kv.Value.ToString() + "\n";
			}
			operateText.text = desc;

			// Checked on every selection, so the cook button is enabled only when the package
			// holds every item of this recipe.
			CheckOperateInteractive(index);
			currentCookIndex = index;

			operatePanelGo.SetActive(true);
		}

		public void CheckOperateInteractive (int index) {
			print(string.Format("@@@@ the value foodConsume count is : {0} " , foodConsume.Count));
			if(father.package.IsEnoughPackageItemDic(foodConsume[index])) {
				operateBtn.interactable = true;
			} else {
				operateBtn.interactable = false;
			}
		}

		public void Cook() {
			father.package.ConsumeItemList(foodConsume[currentCookIndex]);
			// Rechecks after consuming, so the button disables once the remaining stock can't
			// cover another batch.
			CheckOperateInteractive (currentCookIndex);
			PassInt addFood = new PassInt((int)(getFoodNum[currentCookIndex] * currentMulit));
			EventManager.Instance.PostNotification( EVENT_TYPE.ADD_FOOD , this , addFood);

		}

		///=========== event =============
		public override void OnEvent( EVENT_TYPE eventType , Component sender , UnityEngine.Object param = null ) {
			if(eventType == EVENT_TYPE.ACTIVE_SKILL) {
				ActiveSkill( ((PassInt)param) );
			}
		}

		private void ActiveSkill(PassInt inPass) {
			int value = inPass.value;
			// Skill 21 resets the count to two recipes, 22 and 23 each add two, and 24 and 25 set
			// the multiplier; other values are ignored. A new menuNum only shows on the next
			// OnEnable.
			if(value == 21) {
				menuNum = 2;
				return;
			}
			if(value == 22) {
				menuNum += 2;
				return;
			}
			if(value == 23) {
				menuNum += 2;
				return;
			}
			if(value == 24) {
				currentMulit = multiList[1];
				return;
			}
			if(value == 25) {
				currentMulit = multiList[2];
				return;
			}
		}
	}
}
