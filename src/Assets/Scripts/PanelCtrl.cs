using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Text;
using UnityEngine.SceneManagement;

#if UNITY_IOS
using UnityEngine.iOS;
#endif

public partial class PanelCtrl : MonoBehaviour
{
    //UI
    public GameObject housePanel;
    public GameObject itemPanel;
    public GameObject collectionPanel;
    public GameObject materialPanel;
    public GameObject materialInfoPanel;
    public GameObject cardPanel;
    public GameObject petPanel;
    public GameObject questPanel;
    public GameObject settingPanel;
    public GameObject storePanel;
    public GameObject servicePanel;
    public GameObject composePanel;
    public GameObject hiddenPanel;

    public GameObject tab_collection;
    public GameObject tab_store;

    public GameObject questContent;

    public Image cardImage;

    private int houseId = -1;
    private int itemId = 1;
    public int petId = 1;

    public int ginsengIdx = 0;
	public int hiddenIdx = 0;

    public DataType.MATERIAL_TYPE composeMaterial = DataType.MATERIAL_TYPE.FABRIC;
    public DataType.MATERIAL_TYPE composeTarget = DataType.MATERIAL_TYPE.FABRIC;
    private int composeCount = 1;

    private string title = string.Empty;
    private string subject = string.Empty;
    private string ShareMessage = string.Empty;
    private string url = "http://share.example/ginsengking";

    public string ScreenshotName = "pic1.png";

    StringBuilder sb = new StringBuilder();

    public int storeId = 0;
    public bool isHouseConstruction = false;
    public bool isItemConstruction = false;

    //typ
    public int type = 1;

    public Image[] _m_img;

    public Text[] _m_text;

    public Image[] _m_img_item;

    public Text[] _m_text_item;

    public DataType.CARD_TYPE c_type;

    public int c_slot;

    private int petType = 1;

    private string painter = string.Empty;

    public int collectionPanelType = (int)DataType.PANEL_TYPE.COLLECTION;

    public Text playTimeText;

    private DataType.SInt storeMaterialCount_food;
    private DataType.SInt storeMaterialCount_wood;
    private DataType.SInt storeMaterialCount_stone;
    private DataType.SInt storeMaterialCount_metal;
    private DataType.SInt storeRandomBoxCount;

    public DataType.MATERIAL_TYPE infoMaterial;
    public Image materialImage;

    void Start()
    {
        title = DataMgr.instance.GetLocalText("title");
        subject = DataMgr.instance.GetLocalText("subject");
        ShareMessage = DataMgr.instance.GetLocalText("shareMessage");

        storeMaterialCount_food = new DataType.SInt(1);
        storeMaterialCount_wood = new DataType.SInt(1);
        storeMaterialCount_stone = new DataType.SInt(1);
        storeMaterialCount_metal = new DataType.SInt(1);
        storeRandomBoxCount = new DataType.SInt(1);
    }

	bool isQuestPanelInit = false;
    private List<GameObject> _questPanel = new List<GameObject>();
	private void QuestPanelInit()
	{
		isQuestPanelInit = true;
		
		int count = DataMgr.instance._questData.Count;

		RectTransform rt = questContent.transform as RectTransform;
		Vector2 sizeDelta = rt.sizeDelta;
		sizeDelta.y += 469 * (count - 1);//469

		rt.sizeDelta = sizeDelta;

		for (int i = 0 ; i < count ; i++)
        {
            GameObject questRow = null;
            if (i == 0)
            {
                questRow = GameObject.Find ("QuestPanel_1");
            }
            else
            {
                GameObject firstRow = GameObject.Find ("QuestPanel_1");
                questRow = GameObject.Instantiate(firstRow, firstRow.transform.position, firstRow.transform.rotation);
                sb.Length = 0;
                sb.Append ("QuestPanel_");
                sb.Append ((i+1).ToString());
                questRow.name = sb.ToString ();
                questRow.transform.SetParent (firstRow.transform.parent);
                questRow.transform.localScale = new Vector3(1f, 1f, 1f);
                questRow.transform.localPosition -= new Vector3 (0f, 469 * i, 0f);//469
            }
			_questPanel.Add (questRow);
			
			Button bt = questRow.GetComponentInChildren<Button>();
			int number = i + 1;
			bt.onClick.AddListener(() =>
			{
				SoundMgr.instance.PlaySound(SoundMgr.instance.s_click);
				DataMgr.instance.user.SetQuestCompleteAlready(number, 0);
				RecvQuestReward(number);
			});
		}
	}

    public void InactivePanels()
    {
        itemPanel.SetActive(false);
        collectionPanel.SetActive(false);
        materialPanel.SetActive(false);
        materialInfoPanel.SetActive(false);
        housePanel.SetActive(false);
        cardPanel.SetActive(false);
        petPanel.SetActive(false);
        questPanel.SetActive(false);
        settingPanel.SetActive(false);
        storePanel.SetActive(false);
        servicePanel.SetActive(false);
        composePanel.SetActive(false);
        hiddenPanel.SetActive(false);

        tab_collection.SetActive(false);
        tab_store.SetActive(false);
    }

    public GameObject[] _storePage;
    public void SetStorePage(int id)
    {
        for (int i = 0; i < _storePage.Length; i++)
        {
            _storePage[i].SetActive(i == id);
        }
    }

    public void ShowPanel(int type, bool isRefresh = false)
    {
        if (!isRefresh)
        {
            if (type == (int)DataType.PANEL_TYPE.LAB)
                SoundMgr.instance.PlaySound(SoundMgr.instance.s_chest);
            else
                SoundMgr.instance.PlaySound(SoundMgr.instance.s_click);
        }

        this.type = type;

        switch (type)
        {
            case 1: //house
                {
                InactivePanels();
                isHouseConstruction = false;
                housePanel.SetActive(true);
                //새로 해금된집 보여주기
                if (!isRefresh && PlayerPrefs.GetInt("isNoticeHouse") == 1)
                {
                    for (int i = 1; i < DataMgr.instance._houseData.Count; i++)
                    {
                        if (!DataMgr.instance.user.IsHaveHouse(DataMgr.instance._houseData[i].id))
                        {
                            houseId = DataMgr.instance._houseData[i].id;
                            break;
                        }
                    }
                }
                if (houseId == -1)
                {
                    houseId = DataMgr.instance.user.GetHouseId();
                }

                bool isUnlocked = true;
                bool isOwn = DataMgr.instance.user.IsHaveHouse(houseId);
                if (houseId > 1)
                {
                    if (DataMgr.instance.user.IsHaveHouse(houseId - 1) == false)
                    {
                        isUnlocked = false;
                    }
                    else if (isOwn == false && DataMgr.instance.user.IsHaveHouse(houseId + 1) == false && GameMgr.instance.houseConstructTime > 0)
                    {
                        isUnlocked = false;
                    }
                }

                DataType.HouseInfo info = DataMgr.instance._houseData.Find(x => x.id == houseId);
                bool isEnough = true;
                //Image white
                for (int i = 0; i < _m_img.Length; i++)
                {
                    _m_img[i].gameObject.SetActive(false);
                }
                int k = 0;
                for (int i = 0; i < (int)DataType.MATERIAL_TYPE.MAX; i++)
                {
                    int val = info._m[i].Get();
                    if (!isUnlocked)
                        val = 0;
                    if (val > 0)
                    {
                        _m_img[k].gameObject.SetActive(true);
                        sb.Length = 0;
                        sb.Append("001_UI/icon_");
                        sb.Append(((DataType.MATERIAL_TYPE)i).ToString().ToLower());
                        Sprite sp = Resources.Load<Sprite>(sb.ToString());
                        _m_img[k].sprite = sp;
                        _m_text[k].text = val.ToString();
                        if (DataMgr.instance.user.GetMaterialCount((DataType.MATERIAL_TYPE)i) < val)
                        {
                            isEnough = false;
                            _m_text[k].color = new Color(255 / 255f, 0f / 255f, 0f / 255f, 1f);
                        }
                        else
                        {
                            _m_text[k].color = new Color(0f / 255f, 0f / 255f, 0f / 255f, 1f);
                        }
                        k++;
                    }
                }

                bool isEnoughMoney = true;
                if (info.cost.BiggerThan(DataMgr.instance.user.money))
                {
                    isEnoughMoney = false;
                    isEnough = false;
                }

                sb.Length = 0;
                sb.Append("002_House/house_"); sb.Append(info.img);
                Sprite sp_house = Resources.Load<Sprite>(sb.ToString());

                Image[] _images = housePanel.GetComponentsInChildren<Image>();
                for (int i = 0; i < _images.Length; i++)
                {
                    if (_images[i].name.Equals("Image1"))
                    {
                        _images[i].sprite = sp_house;
                        _images[i].SetNativeSize();

                        if (isUnlocked && isOwn)
                        {
                            _images[i].color = new Color(255 / 255f, 255 / 255f, 255 / 255f, 255 / 255f);
                        }
                        else
                        {
                            _images[i].color = new Color(0f / 255f, 0f / 255f, 0f / 255f, 255f / 255f);
                        }
                    }

                    if (_images[i].name.Equals("Image_lock"))
                    {
                        if (isUnlocked)
                            _images[i].color = new Color(255f / 255f, 255f / 255f, 255f / 255f, 0f / 255f);
                        else
                            _images[i].color = new Color(255f / 255f, 255f / 255f, 255f / 255f, 255f / 255f);
                    }

                    if (_images[i].name.Equals("Image_notice"))
                    {
                        if (isUnlocked && !isOwn && isEnoughMoney && isEnough)
                            _images[i].color = new Color(255f / 255f, 255f / 255f, 255f / 255f, 255f / 255f);
                        else
                            _images[i].color = new Color(255f / 255f, 255f / 255f, 255f / 255f, 0f / 255f);
                    }
                }

                Text[] _texts = housePanel.GetComponentsInChildren<Text>();
                for (int i = 0; i < _texts.Length; i++)
                {
                    if (isUnlocked && isOwn)
                    {
                        if (_texts[i].name == "Text_name")
                        {
                            sb.Length = 0;
                            sb.Append("house_");
                            sb.Append(houseId.ToString());
                            _texts[i].text = DataMgr.instance.GetLocalText(sb.ToString());
                        }
                        
                        if (_texts[i].name == "Text_desc")
                        {
                            sb.Length = 0;
                            sb.Append("houseDesc_");
                            sb.Append(houseId.ToString());
                            _texts[i].text = DataMgr.instance.GetLocalText(sb.ToString());
                        }
                        if (_texts[i].name == "Text_cost")
                        {
                            _texts[i].text = DataMgr.instance.GetLocalText("needCost");
                        }
                        if (_texts[i].name == "Text_money")
                        {
                            sb.Length = 0;
                            sb.Append(info.cost.ToString().Equals("0") ? DataMgr.instance.GetLocalText("none") : info.cost.ToString());
                            _texts[i].text = sb.ToString();

                            if (isEnoughMoney == false)
                                _texts[i].color = new Color(255f / 255f, 0f / 255f, 0f / 255f, 255f / 255f);
                            else
                                _texts[i].color = new Color(0f / 255f, 0f / 255f, 0f / 255f, 255f / 255f);
                        }
                        if (_texts[i].name == "Text_time")
                        {
                            int time = info.time.Get();

                            sb.Length = 0;
                            sb.Append(time == 0 ? DataMgr.instance.GetLocalText("none") : time.ToString());
                            if (time != 0) sb.Append(DataMgr.instance.GetLocalText("min"));

                            _texts[i].text = string.Format(DataMgr.instance.GetLocalText("needTime"),
                                sb.ToString());
                        }
                        if (_texts[i].name == "Text_effect")
                        {
                            sb.Length = 0;

                            int addTime = info.addTime.Get();
                            int addPoint = info.addPoint.Get();
                            int addPointPer = info.addPointPer.Get();
                            if (addTime > 0)
                                sb.Append(string.Format(DataMgr.instance.GetLocalText("addTime"), GetDecimal(addTime.ToString())));
                            if (addPoint > 0)
                            {
                                if (sb.Length > 0)
                                    sb.Append(",\n");
                                sb.Append(string.Format(DataMgr.instance.GetLocalText("addPoint"), addPointPer, addPoint));
                            }

                            if (sb.Length > 0)
                                _texts[i].text = string.Format(DataMgr.instance.GetLocalText("effect"),
                                    sb.ToString());
                            else
                                _texts[i].text = sb.ToString();
                        }
                        if (_texts[i].name == "Text_ginseng")
                        {
                            sb.Length = 0;
                            if (info.gCnt > 0)
                                _texts[i].text = string.Format(DataMgr.instance.GetLocalText("unlockGinseng"), info.gCnt);

                            else
                                _texts[i].text = sb.ToString();
                        }
                        if (_texts[i].name == "Text_buy")
                        {
                            Button bt = _texts[i].gameObject.transform.parent.gameObject.GetComponent<Button>();
                            //공사중
                            if (GameMgr.instance.houseConstructTime > 0)
                            {
                                isHouseConstruction = true;
                                _texts[i].text = DataMgr.instance.GetLocalText("underConstruction");
                                bt.interactable = false;
                            }
                            else
                            {
                                if (DataMgr.instance.user.IsHaveHouse(houseId))
                                {
                                    if (DataMgr.instance.user._dict["houseId"].Get() == houseId)
                                    {
                                        _texts[i].text = DataMgr.instance.GetLocalText("choiceAlready");
                                        bt.interactable = false;
                                    }
                                    else
                                    {
                                        bt.onClick.RemoveAllListeners();
                                        bt.onClick.AddListener(() =>
                                        {
                                            ChoiceHouse();
                                        });
                                        _texts[i].text = DataMgr.instance.GetLocalText("choice");
                                        bt.interactable = true;
                                    }
                                }
                                else if (!isEnough)
                                {
                                    _texts[i].text = DataMgr.instance.GetLocalText("costShort");
                                    bt.interactable = false;
                                }
                                else
                                {
                                    bt.onClick.RemoveAllListeners();
                                    bt.onClick.AddListener(() =>
                                    {
                                        ConstructHouse();
                                    }
                                    );
                                    _texts[i].text = DataMgr.instance.GetLocalText("buy");
                                    bt.interactable = true;
                                }
                            }
                        }

                    }
                    else
                    {
                        if (_texts[i].name == "Text_name")
                        {
                            sb.Length = 0;
                            sb.Append("???????");
                            _texts[i].text = sb.ToString();
                        }

                        if (_texts[i].name == "Text_desc")
                        {
                            sb.Length = 0;
                            sb.Append("???????");
                            _texts[i].text = sb.ToString();
                        }
                        if (_texts[i].name == "Text_cost")
                        {
                            _texts[i].text = DataMgr.instance.GetLocalText("needCost");
                        }
                        if (_texts[i].name == "Text_money")
                        {
                            if (isUnlocked)
                            {
                                sb.Length = 0;
                                sb.Append(info.cost.ToString().Equals("0") ? DataMgr.instance.GetLocalText("none") : info.cost.ToString());
                                _texts[i].text = sb.ToString();

                                if (isEnoughMoney == false)
                                    _texts[i].color = new Color(255f / 255f, 0f / 255f, 0f / 255f, 255f / 255f);
                                else
                                    _texts[i].color = new Color(0f / 255f, 0f / 255f, 0f / 255f, 255f / 255f);
                            }
                            else
                            {
                                sb.Length = 0;
                                sb.Append("???????");
                                _texts[i].text = sb.ToString();
                            }
                        }
                        if (_texts[i].name == "Text_time")
                        {
                            sb.Length = 0;
                            sb.Append("???????");
                            _texts[i].text = sb.ToString();
                        }
                        if (_texts[i].name == "Text_effect")
                        {
                            sb.Length = 0;
                            sb.Append("???????");
                            _texts[i].text = sb.ToString();
                        }
                        if (_texts[i].name == "Text_ginseng")
                        {
                            sb.Length = 0;

                            if (isUnlocked)
                            {
                                if (info.gCnt > 0)
                                    _texts[i].text = string.Format(DataMgr.instance.GetLocalText("unlockGinseng"), info.gCnt);

                                else
                                    _texts[i].text = sb.ToString();
                            }
                            else
                                _texts[i].text = sb.ToString();
                        }
                        if (_texts[i].name == "Text_buy")
                        {
                            if (isUnlocked)
                            {
                                Button bt = _texts[i].gameObject.transform.parent.gameObject.GetComponent<Button>();
                                //공사중
                                if (GameMgr.instance.houseConstructTime > 0)
                                {
                                    isHouseConstruction = true;
                                    _texts[i].text = DataMgr.instance.GetLocalText("underConstruction");
                                    bt.interactable = false;
                                }
                                else
                                {
                                    if (DataMgr.instance.user.IsHaveHouse(houseId))
                                    {
                                        if (DataMgr.instance.user._dict["houseId"].Get() == houseId)
                                        {
                                            _texts[i].text = DataMgr.instance.GetLocalText("choiceAlready");
                                            bt.interactable = false;
                                        }
                                        else
                                        {
                                            bt.onClick.RemoveAllListeners();
                                            bt.onClick.AddListener(() =>
                                            {
                                                ChoiceHouse();
                                            });
                                            _texts[i].text = DataMgr.instance.GetLocalText("choice");
                                            bt.interactable = true;
                                        }
                                    }
                                    else if (!isEnough)
                                    {
                                        _texts[i].text = DataMgr.instance.GetLocalText("costShort");
                                        bt.interactable = false;
                                    }
                                    else
                                    {
                                        bt.onClick.RemoveAllListeners();
                                        bt.onClick.AddListener(() =>
                                        {
                                            ConstructHouse();
                                        }
                                        );
                                        _texts[i].text = DataMgr.instance.GetLocalText("buy");
                                        bt.interactable = true;
                                    }
                                }
                            }
                            else
                            {
                                Button bt = _texts[i].gameObject.transform.parent.gameObject.GetComponent<Button>();
                                bt.interactable = false;

                                if (GameMgr.instance.houseConstructTime > 0)
                                {
                                    isHouseConstruction = true;
                                }

                                _texts[i].text = DataMgr.instance.GetLocalText("lock");
                            }
                            
                        }
                    }

                    if (_texts[i].name == "Text_prev")
                    {
                        Button bt = _texts[i].gameObject.transform.parent.gameObject.GetComponent<Button>();
                        if (houseId <= 1)
                        {
                            bt.interactable = false;
                        }
                        else
                        {
                            bt.interactable = true;
                        }
                    }
                    if (_texts[i].name == "Text_next")
                    {
                        Button bt = _texts[i].gameObject.transform.parent.gameObject.GetComponent<Button>();
                        if (houseId >= DataMgr.instance._houseData.Count)
                        {
                            bt.interactable = false;
                        }
                        else
                        {
                            bt.interactable = true;
                        }
                    }

                    if (_texts[i].name == "Text_alert")
                    {
                        if (!isUnlocked)
                        {
                            _texts[i].text = DataMgr.instance.GetLocalText("alertLock");
                        }
                        else if (isHouseConstruction)
                        {
                            _texts[i].text = DataMgr.instance.GetLocalText("alertHouseConstruction");
                        }
                        else if (!isEnoughMoney)
                        {
                            _texts[i].text = DataMgr.instance.GetLocalText("alertMoney");
                        }
                        else if (!isEnough)
                        {
                            _texts[i].text = DataMgr.instance.GetLocalText("alertMaterial");
                        }
                        else
                        {
                            sb.Length = 0;
                            _texts[i].text = sb.ToString();
                        }
                    }
                }
                }
                break;
            case (int)DataType.PANEL_TYPE.PET: //pet
                {
                InactivePanels();
                petPanel.SetActive(true);
                var info_pet = DataMgr.instance._petData.Find(x => x.id == petId);
                int lv = DataMgr.instance.user.GetPetLv(petId);
                this.petType = info_pet.type;
                bool isOwnPet = DataMgr.instance.user.IsHavePet(petId);

                bool isHungry = false;
                bool isDie = false;
                int feed = DataMgr.instance.user.GetPetFeed(petId);
                if(feed <= 0 && isOwnPet)
                {
                    isHungry = true;
                    if(feed <= -5)
                    {
                        isDie = true;
                    }
                }

                sb.Length = 0;
                if(isDie)
                {
                    sb.Append("001_UI/icon_rip");
                }
                else
                {
                    sb.Append("003_PET/pet_"); sb.Append(info_pet.name);
                    if(isOwnPet && feed <= 0)
                    {
                        sb.Append("_3");
                    }
                    else
                    {
                        sb.Append("_1");
                    }
                }

                var isEnoughMoney = true;

                DataType.IVal cost = null;
                if (isOwnPet)
                {
                    cost = new DataType.IVal("10,000,000");
                    for (int c = 0; c < info_pet.id; c++)
                    {
                        cost = cost.Mul(new DataType.IVal(2));
                    }
                    for (int c = 0; c < lv; c++)
                    {
                        cost = cost.Mul(new DataType.IVal(2));
                    }

                }
                else
                    cost = info_pet.cost;


                if (cost.BiggerThan(DataMgr.instance.user.money))
                {
                    isEnoughMoney = false;
                }

                Sprite sp_pet = Resources.Load<Sprite>(sb.ToString());
                Image[] _images_pet = petPanel.GetComponentsInChildren<Image>();
                for (int i = 0; i < _images_pet.Length; i++)
                {
                    if (_images_pet[i].name.Equals("Image1"))
                    {
                        _images_pet[i].sprite = sp_pet;
                        _images_pet[i].SetNativeSize();

                        RectTransform rt = _images_pet[i].GetComponent<RectTransform>();
                        if (petId == 6)
                        {
                            rt.anchoredPosition = new Vector2(-183, -75);
                        }
                        else
                        {
                            rt.anchoredPosition = new Vector2(-183, 75);
                        }
                    }
                    else if (_images_pet[i].name.Equals("Image_notice"))
                    {
                        if (!isOwnPet && isEnoughMoney)
                            _images_pet[i].color = new Color(255f / 255f, 255f / 255f, 255f / 255f, 255f / 255f);
                        else
                            _images_pet[i].color = new Color(255f / 255f, 255f / 255f, 255f / 255f, 0f / 255f);
                    }

                    if (_images_pet[i].name == "Image_food1" || _images_pet[i].name == "Image_food2" || _images_pet[i].name == "Image_food3")
                    {
                        sb.Length = 0;
                        sb.Append("001_UI/icon_");
                        if (GameMgr.instance.autoFeedTime > 0 && GameMgr.instance.isSuperAutoFeed)
                            sb.Append("superfood");
                        else
                            sb.Append("food");

                        Sprite sp_food = Resources.Load<Sprite>(sb.ToString());
                        _images_pet[i].sprite = sp_food;
                    }
                }
                Text[] _texts_pet = petPanel.GetComponentsInChildren<Text>();
                for (int i = 0; i < _texts_pet.Length; i++)
                {
                    if (_texts_pet[i].name == "Text_lv")
                    {
                        sb.Length = 0;
                        if (isOwnPet)
                        {
                            sb.Append("Lv.");
                            sb.Append(lv.ToString());
                        }
                        _texts_pet[i].text = sb.ToString();
                    }
                    if (_texts_pet[i].name == "Text_name")
                    {
                        sb.Length = 0;
                        sb.Append("pet_");
                        sb.Append(info_pet.name);
                        _texts_pet[i].text = DataMgr.instance.GetLocalText(sb.ToString());
                    }
                    if (_texts_pet[i].name == "Text_desc")
                    {
                        sb.Append("_desc");
                        _texts_pet[i].text = DataMgr.instance.GetLocalText(sb.ToString());
                    }

                    if (info_pet != null)
                    {
                        if (_texts_pet[i].name == "Text_cost")
                        {
                            if (isOwnPet)
                            {
                                _texts_pet[i].text = DataMgr.instance.GetLocalText("needCost_petUpgrade");
                            }
                            else
                            {
                                _texts_pet[i].text = DataMgr.instance.GetLocalText("needCost_pet");
                            }
                        }
                        if (_texts_pet[i].name == "Text_money")
                        {
                            sb.Length = 0;
                            sb.Append(cost.ToString().Equals("0") ? DataMgr.instance.GetLocalText("none") : cost.ToString());
                            _texts_pet[i].text = sb.ToString();

                            if (isEnoughMoney == false)
                                _texts_pet[i].color = new Color(255f / 255f, 0f / 255f, 0f / 255f, 255f / 255f);
                            else
                                _texts_pet[i].color = new Color(0f / 255f, 0f / 255f, 0f / 255f, 255f / 255f);
                        }
                    }

                    if (_texts_pet[i].name == "Text_effect")
                    {
                        sb.Length = 0;
                        sb.Append(string.Format(DataMgr.instance.GetLocalText("isWakeup"), info_pet.wturn.Get().ToString()));
                        //int
                        sb.Append("\n");
                        switch ((DataType.PET_TYPE)petType)
                        {
                            case DataType.PET_TYPE.LIMIT_TIME:
                                sb.Append(string.Format(DataMgr.instance.GetLocalText("addTime"), GetDecimal((info_pet.dv.Get() + info_pet.lp.Get() * DataMgr.instance.user.GetPetLv(info_pet.id) + info_pet.wp.Get()).ToString())));
                                break;
                            case DataType.PET_TYPE.CHANCE_RATE:
                                sb.Append(string.Format(DataMgr.instance.GetLocalText("addChanceRate"), info_pet.dv.Get() + info_pet.lp.Get() * DataMgr.instance.user.GetPetLv(info_pet.id) + info_pet.wp.Get()));
                                break;
                            case DataType.PET_TYPE.BONUS_NUTRITION:
                                sb.Append(string.Format(DataMgr.instance.GetLocalText("addPointPet"), info_pet.dv.Get() + info_pet.lp.Get() * DataMgr.instance.user.GetPetLv(info_pet.id) + info_pet.wp.Get(), info_pet.v2.Get()));
                                break;
                        }

                        sb.Append("\n");
                        sb.Append(string.Format(DataMgr.instance.GetLocalText("isFeed"), info_pet.turn.Get().ToString()));
                        //int
                        sb.Append("\n");
                        switch ((DataType.PET_TYPE)petType)
                        {
                            case DataType.PET_TYPE.LIMIT_TIME:
                                sb.Append(string.Format(DataMgr.instance.GetLocalText("addTime"), GetDecimal((info_pet.dv.Get() + info_pet.lp.Get() * DataMgr.instance.user.GetPetLv(info_pet.id) + info_pet.fp.Get()).ToString())));
                                break;
                            case DataType.PET_TYPE.CHANCE_RATE:
                                sb.Append(string.Format(DataMgr.instance.GetLocalText("addChanceRate"), info_pet.dv.Get() + info_pet.lp.Get() * DataMgr.instance.user.GetPetLv(info_pet.id) + info_pet.fp.Get()));
                                break;
                            case DataType.PET_TYPE.BONUS_NUTRITION:
                                sb.Append(string.Format(DataMgr.instance.GetLocalText("addPointPet"), info_pet.dv.Get() + info_pet.lp.Get() * DataMgr.instance.user.GetPetLv(info_pet.id) + info_pet.fp.Get(), info_pet.v1.Get()));
                                break;
                        }

                        sb.Append("\n");
                        sb.Append(string.Format(DataMgr.instance.GetLocalText("isHungry"), 5.ToString()));
                        //int
                        sb.Append("\n");
                        switch ((DataType.PET_TYPE)petType)
                        {
                            case DataType.PET_TYPE.LIMIT_TIME:
                                sb.Append(string.Format(DataMgr.instance.GetLocalText("addTime"), GetDecimal((info_pet.dv.Get() + info_pet.lp.Get() * DataMgr.instance.user.GetPetLv(info_pet.id)).ToString())));
                                break;
                            case DataType.PET_TYPE.CHANCE_RATE:
                                sb.Append(string.Format(DataMgr.instance.GetLocalText("addChanceRate"), info_pet.dv.Get() + info_pet.lp.Get() * DataMgr.instance.user.GetPetLv(info_pet.id)));
                                break;
                            case DataType.PET_TYPE.BONUS_NUTRITION:
                                sb.Append(string.Format(DataMgr.instance.GetLocalText("addPointPet"), info_pet.dv.Get() + info_pet.lp.Get() * DataMgr.instance.user.GetPetLv(info_pet.id), info_pet.v1.Get()));
                                break;
                        }

                        _texts_pet[i].text = sb.ToString();
                    }
                    if (_texts_pet[i].name == "Text_buy")
                    {
                        Button bt = _texts_pet[i].gameObject.transform.parent.gameObject.GetComponent<Button>();
                        _texts_pet[i].fontSize = 63;
                        if (lv >= info_pet.maxLv.Get())
                        {
                            _texts_pet[i].text = DataMgr.instance.GetLocalText("maxUpgrade");
                            bt.interactable = false;
                        }
                        else if (!isEnoughMoney)
                        {
                            _texts_pet[i].text = DataMgr.instance.GetLocalText("costShort");
                            bt.interactable = false;
                        }
                        else
                        {
                            if (!isOwnPet)
                            {
                                _texts_pet[i].text = DataMgr.instance.GetLocalText("buyPet");
                                bt.onClick.RemoveAllListeners();
                                bt.onClick.AddListener(() =>
                                {
                                    SoundMgr.instance.PlaySound(SoundMgr.instance.s_click);
                                    DataMgr.instance.user.PetUpgrade(petId, lv, cost);
                                }
                                );
                            }
                            else
                            {
                                _texts_pet[i].fontSize = 38;
                                if (petType == (int)DataType.PET_TYPE.LIMIT_TIME)
                                {
                                    _texts_pet[i].text = string.Format(DataMgr.instance.GetLocalText("upgradePetTime"), GetDecimal(info_pet.lp.Get().ToString()));
                                }
                                else
                                {
                                    _texts_pet[i].text = string.Format(DataMgr.instance.GetLocalText("upgradePetPer"), info_pet.lp.Get());
                                }
                                bt.onClick.RemoveAllListeners();
                                bt.onClick.AddListener(() =>
                                {
                                    SoundMgr.instance.PlaySound(SoundMgr.instance.s_click);
                                    DataMgr.instance.user.PetUpgrade(petId, lv + 1, cost);
                                }
                                );
                            }
                            bt.interactable = true;
                        }
                    }
                    int feedCount = info_pet.feed.Get();
                    if (_texts_pet[i].name == "Text_feed")
                    {
                        _texts_pet[i].text = DataMgr.instance.GetLocalText("doFeed");
                        _texts_pet[i].color = new Color(0f / 255f, 0f / 255f, 0f / 255f, 255f / 255f);
                        Button bt = _texts_pet[i].gameObject.transform.parent.gameObject.GetComponent<Button>();

                        bool isCompleteBtn = false;
                        if (DataMgr.instance.user.GetFood() >= feedCount && isHungry)
                        {
                            bt.onClick.RemoveAllListeners();
                            bt.onClick.AddListener(() =>
                            {
                                SoundMgr.instance.PlaySoundRepeat(SoundMgr.instance.s_food, 3, 0.3f);
                                DataMgr.instance.user.SetPetFeed(petId, info_pet.turn.Get());
                                DataMgr.instance.user.SubFood(feedCount);
                                if (isDie)
                                {
                                    DataMgr.instance.CheckQuestComplete(DataType.QUEST_TYPE.REVIVE_PET, new DataType.IVal(petId));
                                    DataMgr.instance.CheckQuestComplete(DataType.QUEST_TYPE.FEED_NORMAL, new DataType.IVal(petId));
                                }
                                else
                                {
                                    DataMgr.instance.CheckQuestComplete(DataType.QUEST_TYPE.FEED_NORMAL, new DataType.IVal(petId));
                                }
                                DataMgr.instance.SaveUserData();
                                if (petType == (int)DataType.PET_TYPE.LIMIT_TIME && GameMgr.instance.timerTime.Get() == GameMgr.instance.timerMax)
                                {
                                    GameMgr.instance.TimerReset();
                                }
                                if (petType == (int)DataType.PET_TYPE.CHANCE_RATE)
                                {
                                    GameMgr.instance.SetChanceRate();
                                }

                                {
                                    int c = PlayerPrefs.GetInt("feed_pet");
                                    c++;
                                    PlayerPrefs.SetInt("feed_pet", c);
                                    StringBuilder sb1 = new StringBuilder();
                                    if (c == 1 || c == 3 || c == 5 || c == 10 || c == 15)
                                    {
                                        sb1.Append("feed_pet ");
                                        sb1.Append(c.ToString());
                                        AdbrixMgr.instance.Adbrix_retention(sb1.ToString());
                                    }
                                    else if (c == 20)
                                    {
                                        sb1.Append("feed_pet 20over");
                                        AdbrixMgr.instance.Adbrix_retention(sb1.ToString());
                                    }
                                }
                            }
                         );
                            isCompleteBtn = true;
                        }
                        else if (DataMgr.instance.user.GetFood() < feedCount && isOwnPet)
                        {
                            bt.onClick.RemoveAllListeners();
                            bt.onClick.AddListener(() =>
                            {
                                GameMgr.instance.OpenStorePanel(2);
                            }
                            );
                            isCompleteBtn = true;

                            _texts_pet[i].text = DataMgr.instance.GetLocalText("buyFood");
                            _texts_pet[i].color = new Color(0f / 255f, 0f / 255f, 0f / 255f, 255f / 255f);
                        }
                        else
                        {
                            _texts_pet[i].color = new Color(255f / 255f, 0f / 255f, 0f / 255f, 255f / 255f);
                        }


                        bt.interactable = isCompleteBtn;
                    }
                    if (_texts_pet[i].name == "Text_feedCount")
                    {
                        if (DataMgr.instance.user.GetFood() >= feedCount)
                        {
                            _texts_pet[i].color = new Color(0f / 255f, 0f / 255f, 0f / 255f, 255f / 255f);
                        }
                        else
                        {
                            _texts_pet[i].color = new Color(255f / 255f, 0f / 255f, 0f / 255f, 255f / 255f);
                        }

                        _texts_pet[i].text = info_pet.feed.Get().ToString();
                    }
                    if (_texts_pet[i].name == "Text_wakeup")
                    {
                        _texts_pet[i].text = DataMgr.instance.GetLocalText("doWakeup");
                        _texts_pet[i].color = new Color(0f / 255f, 0f / 255f, 0f / 255f, 255f / 255f);
                        Button bt = _texts_pet[i].gameObject.transform.parent.gameObject.GetComponent<Button>();

                        bool isCompleteBtn = false;
                        if (DataMgr.instance.user.GetSuperFood() >= feedCount && isHungry)
                        {
                            bt.onClick.RemoveAllListeners();
                            bt.onClick.AddListener(() =>
                            {
                                SoundMgr.instance.PlaySoundRepeat(SoundMgr.instance.s_food, 3, 0.3f);
                                SoundMgr.instance.PlaySound(SoundMgr.instance.s_superFood);
                                DataMgr.instance.user.SetPetFeed(petId, info_pet.wturn.Get() + 1000);
                                DataMgr.instance.user.SubSuperFood(feedCount);
                                if (isDie)
                                {
                                    DataMgr.instance.CheckQuestComplete(DataType.QUEST_TYPE.REVIVE_PET, new DataType.IVal(petId));
                                    DataMgr.instance.CheckQuestComplete(DataType.QUEST_TYPE.FEED_SUPER, new DataType.IVal(petId));
                                }
                                else
                                {
                                    DataMgr.instance.CheckQuestComplete(DataType.QUEST_TYPE.FEED_SUPER, new DataType.IVal(petId));
                                }
                                DataMgr.instance.SaveUserData();
                                if (petType == (int)DataType.PET_TYPE.LIMIT_TIME && GameMgr.instance.timerTime.Get() == GameMgr.instance.timerMax)
                                {
                                    GameMgr.instance.TimerReset();
                                }
                                if (petType == (int)DataType.PET_TYPE.CHANCE_RATE)
                                {
                                    GameMgr.instance.SetChanceRate();
                                }

                                {
                                    int c = PlayerPrefs.GetInt("superfeed_pet");
                                    c++;
                                    PlayerPrefs.SetInt("superfeed_pet", c);
                                    StringBuilder sb1 = new StringBuilder();
                                    if (c == 1 || c == 3 || c == 5 || c == 10 || c == 15)
                                    {
                                        sb1.Append("superfeed_pet ");
                                        sb1.Append(c.ToString());
                                        AdbrixMgr.instance.Adbrix_retention(sb1.ToString());
                                    }
                                    else if (c == 20)
                                    {
                                        sb1.Append("superfeed_pet 20over");
                                        AdbrixMgr.instance.Adbrix_retention(sb1.ToString());
                                    }
                                }
                            }
                        );
                            isCompleteBtn = true;
                        }
                        else if (DataMgr.instance.user.GetSuperFood() < feedCount && isOwnPet)
                        {
                            bt.onClick.RemoveAllListeners();
                            bt.onClick.AddListener(() =>
                            {
                                GameMgr.instance.ShowGetMaterial(8);
                            }
                            );
                            _texts_pet[i].text = DataMgr.instance.GetLocalText("composeSuperfood");
                            isCompleteBtn = true;
                            _texts_pet[i].color = new Color(0f / 255f, 0f / 255f, 0f / 255f, 255f / 255f);
                        }
                        else
                        {
                            _texts_pet[i].color = new Color(255f / 255f, 0f / 255f, 0f / 255f, 255f / 255f);

                        }

                        bt.interactable = isCompleteBtn;
                    }
                    if (_texts_pet[i].name == "Text_wakeupCount")
                    {
                        if (DataMgr.instance.user.GetSuperFood() >= feedCount)
                        {
                            _texts_pet[i].color = new Color(0f / 255f, 0f / 255f, 0f / 255f, 255f / 255f);
                        }
                        else
                        {
                            _texts_pet[i].color = new Color(255f / 255f, 0f / 255f, 0f / 255f, 255f / 255f);
                        }

                        _texts_pet[i].text = info_pet.feed.Get().ToString();
                    }
                    if (_texts_pet[i].name == "Text_autoFeed")
                    {
                        _texts_pet[i].fontSize = 55;
                        _texts_pet[i].color = new Color(0f / 255f, 0f / 255f, 0f / 255f, 255f / 255f);
                        Button bt = _texts_pet[i].gameObject.transform.parent.gameObject.GetComponent<Button>();

                        bt.interactable = false;

                        if (GameMgr.instance.autoFeedTime <= 0 && isOwnPet)
                        {
                            _texts_pet[i].text = DataMgr.instance.GetLocalText("autoFeed");
                            bt.onClick.RemoveAllListeners();
                            bt.onClick.AddListener(() => { GameMgr.instance.ShowAdBanner(DataType.BANNER_TYPE.AUTO_FEED, DataType.MATERIAL_TYPE.FABRIC, 0, false); });
                            bt.interactable = true;
                        }
                        else if (!isOwnPet)
                        {
                            _texts_pet[i].text = DataMgr.instance.GetLocalText("autoFeed");
                            _texts_pet[i].color = new Color(255f / 255f, 0f / 255f, 0f / 255f, 255f / 255f);
                        }
                        else
                        {
                            _texts_pet[i].fontSize = 30;
                            if (GameMgr.instance.isSuperAutoFeed)
                                _texts_pet[i].text = string.Format(DataMgr.instance.GetLocalText("autoSuperFeedIng"), GetRemainTime(GameMgr.instance.autoFeedTime));
                            else
                                _texts_pet[i].text = string.Format(DataMgr.instance.GetLocalText("autoFeedIng"), GetRemainTime(GameMgr.instance.autoFeedTime));
                        }
                    }
                    if (_texts_pet[i].name == "Text_prev")
                    {
                        Button bt = _texts_pet[i].gameObject.transform.parent.gameObject.GetComponent<Button>();
                        if (petId <= 1)
                        {
                            bt.interactable = false;
                        }
                        else
                        {
                            bt.interactable = true;
                        }
                    }
                    if (_texts_pet[i].name == "Text_next")
                    {
                        Button bt = _texts_pet[i].gameObject.transform.parent.gameObject.GetComponent<Button>();
                        if (petId >= DataMgr.instance._petData.Count)
                        {
                            bt.interactable = false;
                        }
                        else
                        {
                            bt.interactable = true;
                        }
                    }

                    if (_texts_pet[i].name == "Text_alert")
                    {
                        sb.Length = 0;
                        if (isOwnPet)
                        {
                            if (isHungry)
                            {
                                if (isDie)
                                {
                                    sb.Append(DataMgr.instance.GetLocalText("dieAlert"));
                                }
                                else
                                {
                                    sb.Append(DataMgr.instance.GetLocalText("hungryAlert"));
                                }
                            }
                            else
                            {
                                sb.Append(DataMgr.instance.GetLocalText("foodAlert"));
                            }
                        }
                        _texts_pet[i].text = sb.ToString();
                    }
                }
                }
                break;
            case 2: //item
                InactivePanels();
                isItemConstruction = false;
                itemPanel.SetActive(true);
                var info_item = DataMgr.instance._itemData.Find(x => x.id == itemId);

                sb.Length = 0;
                sb.Append("item_"); sb.Append(info_item.img);
                Sprite sp_item = Resources.Load<Sprite>(sb.ToString());

                Image[] _images_item = itemPanel.GetComponentsInChildren<Image>();
                for (int i = 0; i < _images_item.Length; i++)
                {
                    if (_images_item[i].name.Equals("Image1"))
                    {
                        _images_item[i].sprite = sp_item;
                        _images_item[i].SetNativeSize();
                    }
                }

                bool isEnough_item = true;
                //Image white
                for (int i = 0; i < _m_img_item.Length; i++)
                {
                    _m_img_item[i].gameObject.SetActive(false);
                }
                int k_item = 0;
                for (int i = 0; i < (int)DataType.MATERIAL_TYPE.MAX; i++)
                {
                    int val = info_item._m[i].Get();
                    if (val > 0)
                    {
                        _m_img_item[k_item].gameObject.SetActive(true);
                        sb.Length = 0;
                        sb.Append("001_UI/icon_");
                        sb.Append(((DataType.MATERIAL_TYPE)i).ToString().ToLower());
                        Sprite sp = Resources.Load<Sprite>(sb.ToString());
                        _m_img_item[k_item].sprite = sp;
                        _m_text_item[k_item].text = val.ToString();
                        if (DataMgr.instance.user.GetMaterialCount((DataType.MATERIAL_TYPE)i) < val)
                        {
                            isEnough_item = false;
                            _m_text_item[k_item].color = new Color(255 / 255f, 0f / 255f, 0f / 255f, 1f);
                        }
                        else
                        {
                            _m_text_item[k_item].color = new Color(0f / 255f, 0f / 255f, 0f / 255f, 1f);
                        }
                        k_item++;
                    }
                }
                bool isEnoughMoney_item = true;
                if (info_item.cost.BiggerThan(DataMgr.instance.user.money))
                {
                    isEnoughMoney_item = false;
                    isEnough_item = false;
                }

                Text[] _texts_item = itemPanel.GetComponentsInChildren<Text>();
                for (int i = 0; i < _texts_item.Length; i++)
                {
                    if (_texts_item[i].name == "Text_name")
                    {
                        sb.Length = 0;
                        sb.Append("item_");
                        sb.Append(itemId.ToString());
                        _texts_item[i].text = DataMgr.instance.GetLocalText(sb.ToString());
                    }

                    if (_texts_item[i].name == "Text_desc")
                    {
                        sb.Length = 0;
                        sb.Append("itemDesc_");
                        sb.Append(itemId.ToString());
                        _texts_item[i].text = DataMgr.instance.GetLocalText(sb.ToString());
                    }
                    if (_texts_item[i].name == "Text_cost")
                    {
                        _texts_item[i].text = DataMgr.instance.GetLocalText("needCost");
                        sb.Length = 0;
                        sb.Append(info_item.cost.ToString().Equals("0") ? DataMgr.instance.GetLocalText("none") : info_item.cost.ToString());
                    }
                    if (_texts_item[i].name == "Text_money")
                    {
                        sb.Length = 0;
                        sb.Append(info_item.cost.ToString().Equals("0") ? DataMgr.instance.GetLocalText("none") : info_item.cost.ToString());
                        _texts_item[i].text = sb.ToString();

                        if (isEnoughMoney_item == false)
                            _texts_item[i].color = new Color(255f / 255f, 0f / 255f, 0f / 255f, 255f / 255f);
                        else
                            _texts_item[i].color = new Color(0f / 255f, 0f / 255f, 0f / 255f, 255f / 255f);
                    }

                    if (_texts_item[i].name == "Text_time")
                    {
                        int time = info_item.time.Get();

                        sb.Length = 0;
                        sb.Append(time == 0 ? DataMgr.instance.GetLocalText("none") : time.ToString());
                        if (time != 0) sb.Append(DataMgr.instance.GetLocalText("min"));


                        _texts_item[i].text = string.Format(DataMgr.instance.GetLocalText("needTime"),
                            sb.ToString());
                    }

                    if (_texts_item[i].name == "Text_buy")
                    {
                        Button bt = _texts_item[i].gameObject.transform.parent.gameObject.GetComponent<Button>();
                        if (GameMgr.instance.itemConstructTime > 0)
                        {
                            isItemConstruction = true;
                            _texts_item[i].text = DataMgr.instance.GetLocalText("underConstruction");
                            bt.interactable = false;
                        }
                        else if (DataMgr.instance.user.IsHaveItem(itemId))
                        {
                            _texts_item[i].text = DataMgr.instance.GetLocalText("buyAlready");
                            bt.interactable = false;
                        }
                        else if (!isEnough_item)
                        {
                            _texts_item[i].text = DataMgr.instance.GetLocalText("costShort");
                            bt.interactable = false;
                        }
                        else
                        {
                            bt.onClick.RemoveAllListeners();
                            bt.onClick.AddListener(() =>
                            {
                                DataMgr.instance.user.AddItem(itemId);
                            });
                            _texts_item[i].text = DataMgr.instance.GetLocalText("buy");
                            bt.interactable = true;
                        }
                    }

                    if (_texts_item[i].name == "Text_prev")
                    {
                        Button bt = _texts_item[i].gameObject.transform.parent.gameObject.GetComponent<Button>();
                        if (itemId <= 1)
                        {
                            bt.interactable = false;
                        }
                        else
                        {
                            bt.interactable = true;
                        }
                    }

                    if (_texts_item[i].name == "Text_next")
                    {
                        Button bt = _texts_item[i].gameObject.transform.parent.gameObject.GetComponent<Button>();
                        if (itemId >= DataMgr.instance._itemData.Count)
                        {
                            bt.interactable = false;
                        }
                        else
                        {
                            bt.interactable = true;
                        }
                    }

                    if (_texts_item[i].name == "Text_alert")
                    {
                        if (isItemConstruction)
                        {
                            _texts_item[i].text = DataMgr.instance.GetLocalText("alertItemConstruction");
                        }
                        else
                        {
                            sb.Length = 0;
                            _texts_item[i].text = sb.ToString();
                        }
                    }
                }
                break;
            case (int)DataType.PANEL_TYPE.COLLECTION: //collection
                {
                collectionPanelType = (int)DataType.PANEL_TYPE.COLLECTION;

                InactivePanels();
                ShowTabCollection();
                collectionPanel.SetActive(true);
                var info_cl = DataMgr.instance._ginsengData[ginsengIdx];
                int ginsengId = info_cl.id;
                bool isOwn = DataMgr.instance.user.IsHaveGinseng(ginsengId);
                bool isUnlocked = true;
                bool isNew = DataMgr.instance.user.IsNewGinseng(ginsengId);

                //auto
                if( !isNew && !isRefresh)
                {
                    int newId = DataMgr.instance.user.GetNewGinseng();
                    if(newId != -1 && newId < 10000)
                    {
                        ginsengIdx = DataMgr.instance._ginsengData.FindIndex(x => { return x.id == newId; });
                        RefreshPanel();
                        return;
                    }
                }

                sb.Length = 0;
                sb.Append("ginseng"); sb.Append(ginsengId.ToString());
                Sprite sp_cl = Resources.Load<Sprite>(sb.ToString());

                Image[] _images_cl = collectionPanel.GetComponentsInChildren<Image>();
                for (int i = 0; i < _images_cl.Length; i++)
                {
                    if (_images_cl[i].name.Equals("Image1"))
                    {
                        _images_cl[i].sprite = sp_cl;

                        if (isOwn)
                            _images_cl[i].color = new Color(255 / 255f, 255 / 255f, 255 / 255f, 255 / 255f);
                        else
                            _images_cl[i].color = new Color(0f / 255f, 0f / 255f, 0f / 255f, 255f / 255f);
                        _images_cl[i].SetNativeSize();
                    }
                    else if (_images_cl[i].name.Equals("Image_lock"))
                    {
                        if (info_cl.house > 0 && !DataMgr.instance.user.IsHaveHouse(info_cl.house))
                        {
                            isUnlocked = false;
                        }
                        if (info_cl.item > 0 && !DataMgr.instance.user.IsHaveItem(info_cl.item))
                        {
                            isUnlocked = false;
                        }

                        if (isUnlocked)
                            _images_cl[i].color = new Color(255f / 255f, 255f / 255f, 255f / 255f, 0f / 255f);
                        else
                            _images_cl[i].color = new Color(255f / 255f, 255f / 255f, 255f / 255f, 255f / 255f);
                    }
                    else if (_images_cl[i].name.Equals("Image_notice"))
                    {
                        if (isNew)
                            _images_cl[i].color = new Color(255f / 255f, 255f / 255f, 255f / 255f, 255f / 255f);
                        else
                            _images_cl[i].color = new Color(255f / 255f, 255f / 255f, 255f / 255f, 0f / 255f);
                    }
                }

                Text[] _texts_cl = collectionPanel.GetComponentsInChildren<Text>();
                for (int i = 0; i < _texts_cl.Length; i++)
                {
                    if (_texts_cl[i].name == "Text_name")
                    {
                        if (isOwn)
                        {
                            sb.Length = 0;
                            sb.Append("ginsengName_");
                            sb.Append(ginsengId.ToString());
                            _texts_cl[i].text = DataMgr.instance.GetLocalText(sb.ToString());
                        }
                        else
                        {
                            sb.Length = 0;
                            sb.Append("???????");
                            _texts_cl[i].text = sb.ToString();
                        }
                    }

                    if (_texts_cl[i].name == "Text_desc")
                    {
                        if (isOwn)
                        {
                            sb.Length = 0;
                            sb.Append("ginsengSay_");
                            sb.Append(ginsengId.ToString());
                            _texts_cl[i].text = DataMgr.instance.GetLocalText(sb.ToString());
                        }
                        else
                        {
                            sb.Length = 0;
                            sb.Append("???????");
                            _texts_cl[i].text = sb.ToString();
                        }
                    }

                    DataType.CollectionInfo collectionInfo = DataMgr.instance.user.GetCollectionInfo(ginsengId);

                    if (_texts_cl[i].name == "Text_count")
                    {
                        if (isOwn)
                        {
                            if (collectionInfo != null)
                            {
                                sb.Length = 0;
                                sb.Append("collectionCount");
                                _texts_cl[i].text = string.Format(DataMgr.instance.GetLocalText(sb.ToString()), collectionInfo.count.Get().ToString());
                            }
                            else
                            {
                                sb.Length = 0;
                                sb.Append(string.Empty);
                                _texts_cl[i].text = sb.ToString();
                            }
                        }
                        else
                        {
                            sb.Length = 0;
                            sb.Append(string.Empty);
                            _texts_cl[i].text = sb.ToString();
                        }
                    }

                    if (_texts_cl[i].name == "Text_year")
                    {
                        if (isOwn)
                        {
                            if (collectionInfo != null)
                            {
                                sb.Length = 0;
                                sb.Append("bestYear");
                                _texts_cl[i].text = string.Format(DataMgr.instance.GetLocalText(sb.ToString()), collectionInfo.bestYear.Get().ToString());
                            }
                            else
                            {
                                sb.Length = 0;
                                sb.Append(string.Empty);
                                _texts_cl[i].text = sb.ToString();
                            }
                        }
                        else
                        {
                            sb.Length = 0;
                            sb.Append(string.Empty);
                            _texts_cl[i].text = sb.ToString();
                        }
                    }

                    if (_texts_cl[i].name == "Text_reward")
                    {
                        if (isOwn)
                        {
                            if (collectionInfo != null)
                            {
                                sb.Length = 0;
                                sb.Append(string.Format(DataMgr.instance.GetLocalText("oriReward"), info_cl.or.ToString()));
                                sb.Append("\n");
                                sb.Append(string.Format(DataMgr.instance.GetLocalText("bestReward"), collectionInfo.bestReward.ToString()));
                                _texts_cl[i].text = sb.ToString();
                            }
                            else
                            {
                                sb.Length = 0;
                                sb.Append(string.Empty);
                                _texts_cl[i].text = sb.ToString();
                            }
                        }
                        else
                        {
                            sb.Length = 0;
                            sb.Append(string.Empty);
                            _texts_cl[i].text = sb.ToString();
                        }
                    }
                    if (_texts_cl[i].name == "Text_painter")
                    {
                        if (isOwn)
                        {
                            sb.Length = 0;
                            sb.Append("painter_");
                            sb.Append(ginsengId.ToString());
                            this.painter = DataMgr.instance.GetLocalText(sb.ToString());
                            if (painter.Length > 0)
                            {
                                _texts_cl[i].text = string.Format(DataMgr.instance.GetLocalText("painter"), painter);
                            }
                            else
                            {
                                sb.Length = 0;
                                sb.Append(string.Empty);
                                _texts_cl[i].text = sb.ToString();
                            }
                        }
                        else
                        {
                            if (!isUnlocked)
                            {
                                _texts_cl[i].text = DataMgr.instance.GetLocalText("unlock");
                            }
                            else
                            {
                                sb.Length = 0;
                                sb.Append(string.Empty);
                                _texts_cl[i].text = sb.ToString();
                            }
                        }
                    }
                    if (_texts_cl[i].name == "Text_prev")
                    {
                        Button bt = _texts_cl[i].gameObject.transform.parent.gameObject.GetComponent<Button>();
                        if (ginsengIdx <= 0)
                        {
                            bt.interactable = false;
                        }
                        else
                        {
                            bt.interactable = true;
                        }
                    }

                    if (_texts_cl[i].name == "Text_next")
                    {
                        Button bt = _texts_cl[i].gameObject.transform.parent.gameObject.GetComponent<Button>();
                        if (ginsengIdx + 1 >= DataMgr.instance._ginsengData.Count)
                        {
                            bt.interactable = false;
                        }
                        else
                        {
                            bt.interactable = true;
                        }
                    }

                    if (_texts_cl[i].name == "Text_share")
                    {
                        _texts_cl[i].text = DataMgr.instance.GetLocalText("share");
                        Button bt = _texts_cl[i].gameObject.transform.parent.gameObject.GetComponent<Button>();
                        if (!isOwn)
                        {
                            bt.interactable = false;
                        }
                        else
                        {
                            bt.interactable = true;
                        }

                    }

                    if (_texts_cl[i].name == "Text_number")
                    {
                        //number
                        int count = GameMgr.instance.ginsengCount_normal;
                        int per = count * 100 / DataMgr.instance._ginsengData.Count;
                        sb.Length = 0;
                        sb.Append("No.");
                        sb.Append((ginsengIdx + 1).ToString());
                        sb.Append("\n");
                        sb.Append(DataMgr.instance.GetLocalText("obtainRate"));
                        sb.Append(per.ToString());
                        sb.Append("%");
                        sb.Append(" (");
                        sb.Append(count.ToString());
                        sb.Append("/");
                        sb.Append(DataMgr.instance._ginsengData.Count);
                        sb.Append(")");

                        _texts_cl[i].text = sb.ToString();
                    }

                    if (_texts_cl[i].name == "Text_alert")
                    {
                        sb.Length = 0;
                        _texts_cl[i].text = sb.ToString();
                    }
                }
                }
                break;
            case (int)DataType.PANEL_TYPE.LAB: //material
                InactivePanels();
                materialPanel.SetActive(true);

                Text[] _texts_ma = materialPanel.GetComponentsInChildren<Text>();
                for (int i = 0; i < _texts_ma.Length; i++)
                {
                    if (_texts_ma[i].name == "wood_count")
                    {
                        _texts_ma[i].text = DataMgr.instance.user.GetMaterialCount(DataType.MATERIAL_TYPE.WOOD).ToString();
                    }
                    if (_texts_ma[i].name == "bolt_count")
                    {
                        _texts_ma[i].text = DataMgr.instance.user.GetMaterialCount(DataType.MATERIAL_TYPE.BOLT).ToString();
                    }
                    if (_texts_ma[i].name == "brick_count")
                    {
                        _texts_ma[i].text = DataMgr.instance.user.GetMaterialCount(DataType.MATERIAL_TYPE.BRICK).ToString();
                    }
                    if (_texts_ma[i].name == "fabric_count")
                    {
                        _texts_ma[i].text = DataMgr.instance.user.GetMaterialCount(DataType.MATERIAL_TYPE.FABRIC).ToString();
                    }
                    if (_texts_ma[i].name == "metal_count")
                    {
                        _texts_ma[i].text = DataMgr.instance.user.GetMaterialCount(DataType.MATERIAL_TYPE.METAL).ToString();
                    }
                    if (_texts_ma[i].name == "stone_count")
                    {
                        _texts_ma[i].text = DataMgr.instance.user.GetMaterialCount(DataType.MATERIAL_TYPE.STONE).ToString();
                    }
                    if (_texts_ma[i].name == "food_count")
                    {
                        _texts_ma[i].text = DataMgr.instance.user.GetFood().ToString();
                    }
                    if (_texts_ma[i].name == "superfood_count")
                    {
                        _texts_ma[i].text = DataMgr.instance.user.GetSuperFood().ToString();
                    }
                    if (_texts_ma[i].name == "box_1_count")
                    {
                        _texts_ma[i].text = DataMgr.instance.user.GetRandomBox(false).ToString();
                    }
                    if (_texts_ma[i].name == "box_2_count")
                    {
                        _texts_ma[i].text = DataMgr.instance.user.GetRandomBox(true).ToString();
                    }
                    if (_texts_ma[i].name == "Text_box_1")
                    {
                        _texts_ma[i].text = DataMgr.instance.GetLocalText("draw");
                        Button bt = _texts_ma[i].transform.parent.gameObject.GetComponent<Button>();
                        if (DataMgr.instance.user.GetRandomBox(false) > 0)
                        {
                            bt.interactable = true;
                        }
                        else
                        {
                            bt.interactable = false;
                        }
                    }
                    if (_texts_ma[i].name == "Text_box_2")
                    {
                        _texts_ma[i].text = DataMgr.instance.GetLocalText("draw");
                        Button bt = _texts_ma[i].transform.parent.gameObject.GetComponent<Button>();
                        if (DataMgr.instance.user.GetRandomBox(true) > 0)
                        {
                            bt.interactable = true;
                        }
                        else
                        {
                            bt.interactable = false;
                        }
                    }

                    if (_texts_ma[i].name == "Text_box_2_continue")
                    {
                        int box_2 = DataMgr.instance.user.GetRandomBox(true);
                        _texts_ma[i].text = DataMgr.instance.GetLocalText("drawContinue");
                        Button bt = _texts_ma[i].transform.parent.gameObject.GetComponent<Button>();
                        if (box_2 > 1)
                        {
                            bt.interactable = true;
                        }
                        else
                        {
                            bt.interactable = false;
                        }
                    }
                }

                Image[] _images_ma = materialPanel.GetComponentsInChildren<Image>();
                for (int i = 0; i < _images_ma.Length; i++)
                {
                    DataType.MATERIAL_TYPE materialType = DataType.MATERIAL_TYPE.MAX;
                    if (_images_ma[i].name == "Notice_wood")
                    {
                        materialType = DataType.MATERIAL_TYPE.WOOD;
                    }
                    if (_images_ma[i].name == "Notice_bolt")
                    {
                        materialType = DataType.MATERIAL_TYPE.BOLT;
                    }
                    if (_images_ma[i].name == "Notice_brick")
                    {
                        materialType = DataType.MATERIAL_TYPE.BRICK;
                    }
                    if (_images_ma[i].name == "Notice_fabric")
                    {
                        materialType = DataType.MATERIAL_TYPE.FABRIC;
                    }
                    if (_images_ma[i].name == "Notice_metal")
                    {
                        materialType = DataType.MATERIAL_TYPE.METAL;
                    }
                    if (_images_ma[i].name == "Notice_stone")
                    {
                        materialType = DataType.MATERIAL_TYPE.STONE;
                    }
                    if (_images_ma[i].name == "Notice_food")
                    {
                        materialType = DataType.MATERIAL_TYPE.FOOD;
                    }
                    if (_images_ma[i].name == "Notice_superfood")
                    {
                        materialType = DataType.MATERIAL_TYPE.SUPERFOOD;
                    }
                    if (_images_ma[i].name == "Notice_box_1")
                    {
                        materialType = DataType.MATERIAL_TYPE.RANDOM_BOX_NORMAL;
                    }
                    if (_images_ma[i].name == "Notice_box_2")
                    {
                        materialType = DataType.MATERIAL_TYPE.RANDOM_BOX_HIGH;
                    }

                    if (materialType != DataType.MATERIAL_TYPE.MAX)
                    {
                        if (DataMgr.instance.user.GetNewMaterial(materialType))
                        {
                            _images_ma[i].color = new Color(255f / 255f, 255f / 255f, 255f / 255f, 255f / 255f);
                        }
                        else
                        {
                            _images_ma[i].color = new Color(255f / 255f, 255f / 255f, 255f / 255f, 0f / 255f);
                        }
                    }
                }

                GameMgr.instance.notice_material.SetActive(false);
                PlayerPrefs.SetInt("isNoticeMaterial", 0);
                break;
            case (int)DataType.PANEL_TYPE.CARD: //card
                InactivePanels();
                cardPanel.SetActive(true);
                sb.Length = 0;
                sb.Append("001_UI/card_");
                if (c_type == DataType.CARD_TYPE.SUPER_WORM)
                {
                    sb.Append(DataType.CARD_TYPE.WORM.ToString().ToLower());
                }
                else
                    sb.Append(c_type.ToString().ToLower());

                Sprite sp_card = Resources.Load<Sprite>(sb.ToString());
                cardImage.sprite = sp_card;

                if( c_type == DataType.CARD_TYPE.SUPER_WORM)
                {
                    cardImage.color = new Color32(0, 255, 1, 255);
                }
                else
                    cardImage.color = new Color32(255, 255, 255, 255);

                Text[] _texts_card = cardPanel.GetComponentsInChildren<Text>();
                for (int i = 0; i < _texts_card.Length; i++)
                {
                    if (_texts_card[i].name == "Text_cardName")
                    {
                        sb.Length = 0;
                        sb.Append("cardName_");
                        sb.Append(((int)c_type).ToString());
                        _texts_card[i].text = DataMgr.instance.GetLocalText(sb.ToString());
                    }

                    if (_texts_card[i].name == "Text_cardDesc")
                    {
                        sb.Length = 0;
                        sb.Append("cardDesc_");
                        sb.Append(((int)c_type).ToString());
                        if (c_type == DataType.CARD_TYPE.MANSOUR || c_type == DataType.CARD_TYPE.FINGER)
                        {
                            _texts_card[i].text = DataMgr.instance.GetLocalText(sb.ToString());
                        }
                        else
                        {
                            int life = c_slot == 4 ? GameMgr.instance.superWormTurn.Get() : GameMgr.instance._cardLife[c_slot].Get();
                            _texts_card[i].text = string.Format(DataMgr.instance.GetLocalText(sb.ToString()), life);
                        }
                    }
                }
                break;
            case 7://quest
                InactivePanels();
                questPanel.SetActive(true);

				if(!isQuestPanelInit)
				{
					QuestPanelInit();
				}
				
				bool isQuestComplete = false;

                for (int j = 0 ; j < _questPanel.Count ; j++)
                {
					DataType.QuestInfo info = DataMgr.instance._questData.Find(x => x.number == j+1);

					DataType.IVal currentAim = info.currentAim;
					StringBuilder currentValText = new StringBuilder();
					bool isComplete = false;
					DataType.IVal currentVal = null;

                    if (info.id != 0)
                    {
						switch(info.type)
						{
							case DataType.QUEST_TYPE.GROW:
							{
								currentVal = new DataType.IVal(DataMgr.instance.user.GetGrowCount(info.val.Get()).Get());
								isComplete = !currentAim.BiggerThan(currentVal);
							}
							break;
							
							case DataType.QUEST_TYPE.HOUSE_BUY:
							{
								isComplete = DataMgr.instance.user.IsHaveHouse(info.val.Get());
							}
							break;
							
							case DataType.QUEST_TYPE.PET_BUY:
							{
								isComplete = DataMgr.instance.user.IsHavePet(info.val.Get());
							}
							break;
							
							case DataType.QUEST_TYPE.FAST_CONSTRUCT:
							case DataType.QUEST_TYPE.TRY_COUNT:
							case DataType.QUEST_TYPE.MAKE_ONE_LINE:
							case DataType.QUEST_TYPE.MAKE_GIYUK:
							case DataType.QUEST_TYPE.MAKE_NIEUN:
							case DataType.QUEST_TYPE.MAKE_DIGEUK:
							case DataType.QUEST_TYPE.MAKE_PLUS:
							case DataType.QUEST_TYPE.MAKE_DIGEUK_ATTR_1:
							case DataType.QUEST_TYPE.MAKE_DIGEUK_ATTR_2:
							case DataType.QUEST_TYPE.MAKE_DIGEUK_ATTR_3:
							case DataType.QUEST_TYPE.MAKE_DIGEUK_ATTR_4:
							case DataType.QUEST_TYPE.MAKE_DIGEUK_ATTR_5:
							case DataType.QUEST_TYPE.GINSENG_FIND:
							case DataType.QUEST_TYPE.SPEND_MONEY:
							case DataType.QUEST_TYPE.HINT:
							case DataType.QUEST_TYPE.HIDDEN:
							{
								currentValText.Length = 0;
        						currentValText.Append(info.type.ToString());
        						currentValText.Append("_val");

								currentVal = new DataType.IVal(DataMgr.instance.user.GetIVal(currentValText.ToString()));
								isComplete = !currentAim.BiggerThan(currentVal);
							}
							break;

							case DataType.QUEST_TYPE.MADE_COMBO_COUNT:
							{
								currentVal = new DataType.IVal(DataMgr.instance.user.GetMadeComboCount(info.val.Get()).Get());
								isComplete = !currentAim.BiggerThan(currentVal);
							}
							break;

							case DataType.QUEST_TYPE.OBTAIN_ATTR:
							{
								var currentAttr = DataMgr.instance.user.GetHighAttr();
								isComplete = !info.currentAim.BiggerThan(new DataType.IVal(currentAttr[info.val.Get() - 1].Get()));
							}
							break;

							case DataType.QUEST_TYPE.FEED_NORMAL:
							case DataType.QUEST_TYPE.FEED_SUPER:
							case DataType.QUEST_TYPE.KILL_PET:
							case DataType.QUEST_TYPE.REVIVE_PET:
							case DataType.QUEST_TYPE.COMPOSE:
							case DataType.QUEST_TYPE.PET_UPGRADE:
							{
								currentValText.Length = 0;
        						currentValText.Append(info.type.ToString());
        						currentValText.Append("_");
	       						currentValText.Append((info.val.Get()).ToString());
        						currentValText.Append("_val");
								currentVal = new DataType.IVal(DataMgr.instance.user.GetIVal(currentValText.ToString()));
								isComplete = !currentAim.BiggerThan(currentVal);
							}
							break;
						}
                    }

                    if (isComplete)
                    {
                        DataMgr.instance.user.SetQuestCompleteAlready(info.number, 1);
                    }
                    else
                    {
                        DataMgr.instance.user.SetQuestCompleteAlready(info.number, 0);
                    }

                    Text _rewardText = null;

                    Text[] _texts_qu = _questPanel[j].GetComponentsInChildren<Text>();
                    for (int i = 0; i < _texts_qu.Length; i++)
                    {
                        if (_texts_qu[i].name == "Text_questTitle")
                        {
                            sb.Length = 0;
                            sb.Append("questName_");
                            sb.Append(info.number.ToString());
                            _texts_qu[i].text = DataMgr.instance.GetLocalText(sb.ToString());
                        }

                        if (_texts_qu[i].name == "Text_questDesc")
                        {
                            if (currentAim.IsZero())
                            {
                                _texts_qu[i].text = DataMgr.instance.GetLocalText("questDesc_no");
                            }
                            else
                            {
                                sb.Length = 0;
                                sb.Append("questAim_");
                                sb.Append((int)info.type);

                                switch (info.type)
                                {
									case DataType.QUEST_TYPE.GROW:
									{
										if( currentVal.IsZero())
										{
											sb.Append("_first");
											_texts_qu[i].text = string.Format(DataMgr.instance.GetLocalText(sb.ToString()), info.val.ToString());
										}
										else
											_texts_qu[i].text = string.Format(DataMgr.instance.GetLocalText(sb.ToString()), info.val.ToString(), info.currentAim.ToString(), currentVal.ToString());
									}
									break;

									case DataType.QUEST_TYPE.HOUSE_BUY:
									{
										currentValText.Length = 0;
										currentValText.Append("house_");
										if (DataMgr.instance.user.IsHaveHouse(info.val.Get()))
										{
											currentValText.Append(info.val.Get());
										}
										else
										{
											currentValText.Append("next");
										}
										_texts_qu[i].text = string.Format(DataMgr.instance.GetLocalText(sb.ToString()), DataMgr.instance.GetLocalText(currentValText.ToString()));
									}
									break;

									case DataType.QUEST_TYPE.PET_BUY:
									{
										var pet = DataMgr.instance._petData.Find(x => x.id == info.val.Get());
										currentValText.Length = 0;
										currentValText.Append("pet_");
										if (pet != null)
										{
											currentValText.Append(pet.name);
										}
										_texts_qu[i].text = string.Format(DataMgr.instance.GetLocalText(sb.ToString()), DataMgr.instance.GetLocalText(currentValText.ToString()));
									}
									break;

									case DataType.QUEST_TYPE.FAST_CONSTRUCT:
									case DataType.QUEST_TYPE.TRY_COUNT:
									case DataType.QUEST_TYPE.GINSENG_FIND:
									case DataType.QUEST_TYPE.SPEND_MONEY:
									case DataType.QUEST_TYPE.HINT:
									case DataType.QUEST_TYPE.HIDDEN:
									{
										_texts_qu[i].text = string.Format(DataMgr.instance.GetLocalText(sb.ToString()), info.currentAim.ToString(), currentVal.ToString());
									}
									break;

									case DataType.QUEST_TYPE.MADE_COMBO_COUNT:
									{
										if( info.currentAim.BiggerThan(new DataType.IVal(1)))
										{
											sb.Append("_combo");
											_texts_qu[i].text = string.Format(DataMgr.instance.GetLocalText(sb.ToString()), info.val.ToString(), info.currentAim.ToString());
										}
										else
											_texts_qu[i].text = string.Format(DataMgr.instance.GetLocalText(sb.ToString()), info.val.ToString());
									}
									break;

									case DataType.QUEST_TYPE.OBTAIN_ATTR:
									{
										currentValText.Length = 0;
										currentValText.Append("attr_");
										currentValText.Append(info.val.Get());
										_texts_qu[i].text = string.Format(DataMgr.instance.GetLocalText(sb.ToString()), DataMgr.instance.GetLocalText(currentValText.ToString()), info.currentAim.ToString());
									}
									break;

									case DataType.QUEST_TYPE.MAKE_ONE_LINE:
									case DataType.QUEST_TYPE.MAKE_GIYUK:
									case DataType.QUEST_TYPE.MAKE_NIEUN:
									case DataType.QUEST_TYPE.MAKE_DIGEUK:
									case DataType.QUEST_TYPE.MAKE_PLUS:
									case DataType.QUEST_TYPE.MAKE_DIGEUK_ATTR_1:
									case DataType.QUEST_TYPE.MAKE_DIGEUK_ATTR_2:
									case DataType.QUEST_TYPE.MAKE_DIGEUK_ATTR_3:
									case DataType.QUEST_TYPE.MAKE_DIGEUK_ATTR_4:
									case DataType.QUEST_TYPE.MAKE_DIGEUK_ATTR_5:
									{
										_texts_qu[i].text = DataMgr.instance.GetLocalText(sb.ToString());
									}
									break;

									case DataType.QUEST_TYPE.FEED_NORMAL:
									case DataType.QUEST_TYPE.FEED_SUPER:
									case DataType.QUEST_TYPE.PET_UPGRADE:
									{
										var pet = DataMgr.instance._petData.Find(x => x.id == info.val.Get());
										currentValText.Length = 0;
										currentValText.Append("pet_");
										if (pet != null)
										{
											currentValText.Append(pet.name);
										}
										_texts_qu[i].text = string.Format(DataMgr.instance.GetLocalText(sb.ToString()), DataMgr.instance.GetLocalText(currentValText.ToString()), info.currentAim.ToString(), currentVal.ToString());
									}
									break;
									case DataType.QUEST_TYPE.KILL_PET:
									case DataType.QUEST_TYPE.REVIVE_PET:
									{
										var pet = DataMgr.instance._petData.Find(x => x.id == info.val.Get());
										currentValText.Length = 0;
										currentValText.Append("pet_");
										if (pet != null)
										{
											currentValText.Append(pet.name);
										}
										_texts_qu[i].text = string.Format(DataMgr.instance.GetLocalText(sb.ToString()), DataMgr.instance.GetLocalText(currentValText.ToString()));
									}
									break;

									case DataType.QUEST_TYPE.COMPOSE:
									{
										currentValText.Length = 0;
                                        switch ((DataType.MATERIAL_TYPE)info.val.Get())
										{
											case DataType.MATERIAL_TYPE.SUPERFOOD:
											currentValText.Append("m_superfood");
											break;
											case DataType.MATERIAL_TYPE.FABRIC:
											currentValText.Append("m_fabric");
											break;
											case DataType.MATERIAL_TYPE.BRICK:
											currentValText.Append("m_brick");
											break;
											case DataType.MATERIAL_TYPE.BOLT:
											currentValText.Append("m_bolt");
											break;
										}
										_texts_qu[i].text = string.Format(DataMgr.instance.GetLocalText(sb.ToString()), DataMgr.instance.GetLocalText(currentValText.ToString()), info.currentAim.ToString(), currentVal.ToString());
									}
									break;
								}
                            }
                        }

                        if (_texts_qu[i].name == "Text_reward")
                        {
                            _texts_qu[i].text = DataMgr.instance.GetLocalText("questReward");
                        }

                        if (_texts_qu[i].name == "Text_rewardCount")
                        {
                            _texts_qu[i].text = string.Format(DataMgr.instance.GetLocalText("questRewardCount"), info.currentReward.ToString());
							_rewardText = _texts_qu[i];
                        }

                        if (_texts_qu[i].name == "Text_recv")
                        {
                            Button bt = _texts_qu[i].gameObject.transform.parent.gameObject.GetComponent<Button>();

                            if (isComplete)
                            {
                                bt.interactable = true;
                                _texts_qu[i].text = DataMgr.instance.GetLocalText("questRecvReward");

								if( !isQuestComplete)
								{
									RectTransform rt = questContent.GetComponent<RectTransform>();
									rt.anchoredPosition = new Vector2(rt.anchoredPosition.x , 538 + j * 469);
								}

								isQuestComplete = true;
                            }
                            else if (currentAim.IsZero())
                            {
                                bt.interactable = false;
                                _texts_qu[i].text = DataMgr.instance.GetLocalText("questNo");
                            }
                            else
                            {
                                bt.interactable = false;
                                _texts_qu[i].text = DataMgr.instance.GetLocalText("questIng");
                            }
                        }
                    }

					Image[] _images = _questPanel[j].GetComponentsInChildren<Image>();
                    for (int i = 0; i < _images.Length; i++)
                    {
                        if (_images[i].name == "Image_notice")
                        {
                            if (isComplete)
                            {
                                _images[i].color = new Color(255f / 255f, 255f / 255f, 255f / 255f, 255f / 255f);
                            }
                            else
                            {
                                _images[i].color = new Color(255f / 255f, 255f / 255f, 255f / 255f, 0f / 255f);
                            }
                        }
                        if (_images[i].name == "Image_rewardIcon")
                        {
                            sb.Length = 0;
                                                        
                            if (info.rewardType == DataType.QUEST_REWARD_TYPE.SUPER_FOOD)
                            {
                                sb.Append("001_UI/icon_superfood");
                            }
                            else if (info.rewardType == DataType.QUEST_REWARD_TYPE.MONEY)
                            {
                                sb.Append("001_UI/money");
                            }
                            else if (info.rewardType == DataType.QUEST_REWARD_TYPE.GOLD)
                            {
                                sb.Append("001_UI/icon_gold");
                            }
                            else if (info.rewardType == DataType.QUEST_REWARD_TYPE.FOOD)
                            {
                                sb.Append("001_UI/icon_food");
                            }
                            else if (info.rewardType == DataType.QUEST_REWARD_TYPE.RANDOM_BOX_NORMAL)
                            {
                                sb.Append("001_UI/icon_randombox_1");
                            }
                            else if (info.rewardType == DataType.QUEST_REWARD_TYPE.RANDOM_BOX_HIGH)
                            {
                                sb.Append("001_UI/icon_randombox_2");
                            }

                            Sprite sp = Resources.Load<Sprite>(sb.ToString());
                            _images[i].sprite = sp;
                            _images[i].SetNativeSize();

							RectTransform rt = _images[i].GetComponent<RectTransform>();
							float width_1 = _images[i].preferredWidth;
							float width_2 = _rewardText.preferredWidth;

							RectTransform rt2 = _rewardText.GetComponent<RectTransform>();

							rt2.anchoredPosition = new Vector2((rt.anchoredPosition.x + (width_1 / 2)) + 10 + (width_2 / 2), rt2.anchoredPosition.y);
                        }
                    }
                }
                if(!isQuestComplete && GameMgr.instance.notice_quest.activeSelf)
                {
                    PlayerPrefs.SetInt("isNoticeQuest", 0);
                    GameMgr.instance.notice_quest.SetActive(false);
                }
                break;
            case 8: //setting
                InactivePanels();
                settingPanel.SetActive(true);
                Text[] _texts_se = settingPanel.GetComponentsInChildren<Text>();
                for (int i = 0; i < _texts_se.Length; i++)
                {
                    if (_texts_se[i].name == "Text_sound")
                    {
                        if (DataMgr.instance.isSoundOn)
                            _texts_se[i].text = DataMgr.instance.GetLocalText("setting_sound_on");
                        else
                            _texts_se[i].text = DataMgr.instance.GetLocalText("setting_sound_off");
                    }

                    if (_texts_se[i].name == "Text_btnSound")
                    {
                        if (DataMgr.instance.isSoundOn)
                            _texts_se[i].text = DataMgr.instance.GetLocalText("turnOff");
                        else
                            _texts_se[i].text = DataMgr.instance.GetLocalText("turnOn");
                    }
                    if (_texts_se[i].name == "Text_btnCoupon")
                    {
                        _texts_se[i].text = DataMgr.instance.GetLocalText("useCoupon");
                    }
                    if (_texts_se[i].name == "Text_btnCouponSee")
                    {
                        _texts_se[i].text = DataMgr.instance.GetLocalText("seeCoupon");

                        if (GameMgr.instance.isNewCoupon)
                        {
                            _texts_se[i].gameObject.GetComponentInChildren<Image>().color = new Color(1f, 1f, 1f, 1f);
                        }
                        else
                        {
                            _texts_se[i].gameObject.GetComponentInChildren<Image>().color = new Color(1f, 1f, 1f, 0f);
                        }
                    }

                    if (_texts_se[i].name == "Text_btnRestore")
                    {
                        _texts_se[i].text = DataMgr.instance.GetLocalText("restore");
                        _texts_se[i].transform.parent.gameObject.SetActive(false);
                    }

                    if (_texts_se[i].name == "Text_btnCafe")
                    {
                        _texts_se[i].text = DataMgr.instance.GetLocalText("goCafe");
                    }
                    if (_texts_se[i].name == "Text_record")
                    {
                        //체험횟수, 최고넌, 최고리워드
                        sb.Length = 0;
                        sb.Append(DataType.QUEST_TYPE.TRY_COUNT.ToString());
                        sb.Append("_val");
                        _texts_se[i].text = string.Format(DataMgr.instance.GetLocalText("bestRecord"),
                            DataMgr.instance.user.GetIVal(sb.ToString()).ToString(),
                            GameMgr.instance.bestYearRecord.Get(),
                            GameMgr.instance.bestRewardRecord);
                    }
                }

                RefreshPlayTimeText();
                break;
            case (int)DataType.PANEL_TYPE.STORE: //store
                InactivePanels();
                storePanel.SetActive(true);

                ShowTabStore();
                SetStorePage(storeId);

                GameObject go = _storePage[storeId];
                Button[] _buttons = go.GetComponentsInChildren<Button>();
                foreach (Button bt in _buttons)
                {
                    if (bt.name.Contains("_"))
                    {
                        var sep = new string[] { "_" };
                        var token = bt.name.Split(sep, StringSplitOptions.None);
                        int id = Convert.ToInt32(token[1]);

                        var info_store = DataMgr.instance._storeData.Find(x => x.id == id);

                        if( id >= 1 && id <= 12) //동전
                        {
                            Text[] _texts = bt.gameObject.GetComponentsInChildren<Text>();
                            foreach (Text t in _texts)
                            {
                                if (t.name == "Text_title")
                                {
                                    sb.Length = 0;
                                    sb.Append("goods_");
                                    sb.Append((int)info_store.goodsType);
                                    t.text = string.Format(DataMgr.instance.GetLocalText(sb.ToString()), info_store.count.ToString());
                                }
                                if (t.name == "Text_price")
                                {
                                    t.text =  InAppPurchaser.instance.GetPrice(info_store);
                                }
                            }

                            bt.onClick.RemoveAllListeners();
                            bt.onClick.AddListener(() =>
                            {
                                GameMgr.instance.ShowBuyPop(info_store, 1);
                            }
                            );
                        }
                        if( id >= 13 && id <= 27) //재료
                        {

                            Text priceText = null;

                            DataType.SInt count = null;
                            float moveX = 0f;
                            if(id >= 18 && id <= 23)
                            {
                                moveX = 131.7f;
                            }
                            switch (id)
                            {
                                case 13:
                                    count = storeMaterialCount_food;
                                    break;
                                case 14:
                                    count = storeMaterialCount_wood;
                                    break;
                                case 15:
                                    count = storeMaterialCount_stone;
                                    break;
                                case 16:
                                    count = storeMaterialCount_metal;
                                    break;
                                case 17:
                                    count = storeRandomBoxCount;
                                    break;
                                default:
                                    count = new DataType.SInt(1);
                                    break;
                            }

                            int c = count.Get();
                            var price = c > 1 ? info_store.price.Mul(new DataType.IVal(count.Get())) : info_store.price;
                            var gain = c > 1 ? info_store.count.Mul(new DataType.IVal(count.Get())) : info_store.count;

                            bool isEnough = false;
                            if(info_store.payType == DataType.PAY_TYPE.MONEY)
                            {
                                isEnough = !price.BiggerThan(DataMgr.instance.user.money);
                            }
                            else if (info_store.payType == DataType.PAY_TYPE.GOLD)
                            {
                                isEnough = !price.BiggerThan(DataMgr.instance.user.GetGold());
                            }
                            else if (info_store.payType == DataType.PAY_TYPE.IAP)
                            {
                                isEnough = true;
                            }

                            Text[] _texts = bt.gameObject.GetComponentsInChildren<Text>();
                            foreach (Text t in _texts)
                            {
                                if (t.name == "Text_title")
                                {
                                    sb.Length = 0;
                                    sb.Append("goods_");
                                    sb.Append((int)info_store.goodsType);
                                    t.text = string.Format(DataMgr.instance.GetLocalText(sb.ToString()), gain.ToString());
                                }
                                if (t.name == "Text_price")
                                {
                                    t.text = info_store.payType == DataType.PAY_TYPE.IAP ? InAppPurchaser.instance.GetPrice(info_store) : price.ToString();

                                    t.color = isEnough ? new Color(0f / 255f, 0f / 255f, 0f / 255f, 255f / 255f) : new Color(255f / 255f, 0f / 255f, 0f / 255f, 255f / 255f);
                                    priceText = t;
                                }
                                if (t.name == "Text_bigTitle")
                                {
                                    sb.Length = 0;
                                    sb.Append("goods_");
                                    sb.Append((int)info_store.goodsType);
                                    sb.Append("_title");
                                    t.text = DataMgr.instance.GetLocalText(sb.ToString());
                                }
                                if (t.name == "Text_desc")
                                {
                                    sb.Length = 0;
                                    sb.Append("goods_");
                                    sb.Append((int)info_store.goodsType);
                                    sb.Append("_desc");
                                    t.text = DataMgr.instance.GetLocalText(sb.ToString());
                                }
                            }
                            Image[] _images = bt.gameObject.GetComponentsInChildren<Image>();
                            for (int i = 0; i < _images.Length; i++)
                            {
                                if(_images[i].name == "Image_pay")
                                {
                                    float width_pay = _images[i].preferredWidth;
                                    float priceWidth = priceText.preferredWidth;
                                    RectTransform rt = priceText.GetComponent<RectTransform>();
                                    rt.anchoredPosition = new Vector2((width_pay + 20f) / 2f + moveX, rt.anchoredPosition.y);

                                    RectTransform rt2 = _images[i].GetComponent<RectTransform>();
                                    rt2.anchoredPosition = new Vector2(rt.anchoredPosition.x - (priceWidth / 2) - (width_pay / 2) - 20, rt2.anchoredPosition.y);
                                }
                            }
                            if (id == 26 && DataMgr.instance.user.GetDict("buy_set_3").Get() == 1) //nodisturb
                            {
                                bt.interactable = false;
                            }
                            else if (id == 27 && GameMgr.instance.isNoAds) //noad
                            {
                                bt.interactable = false;
                            }
                            else
                            {
                                bt.interactable = isEnough;
                            }
                            bt.onClick.RemoveAllListeners();
                            bt.onClick.AddListener(() =>
                            {
                                GameMgr.instance.ShowBuyPop(info_store, count.Get());

                            }
                            );

                            Button[] _btn = bt.gameObject.GetComponentsInChildren<Button>();
                            foreach (Button b in _btn)
                            {
                                int max = 999;

                                if (b.name == "BtnPlus10")
                                {
                                    b.interactable = c + 10 <= max;
                                    b.onClick.RemoveAllListeners();
                                    b.onClick.AddListener(() =>
                                    {
                                        count.Set(c + 10);
                                        RefreshPanel();
                                        SoundMgr.instance.PlaySound(SoundMgr.instance.s_move);
                                    });
                                }
                                if (b.name == "BtnPlus1")
                                {
                                    b.interactable = c + 1 <= max;
                                    b.onClick.RemoveAllListeners();
                                    b.onClick.AddListener(() =>
                                    {
                                        count.Set(c + 1);
                                        RefreshPanel();
                                        SoundMgr.instance.PlaySound(SoundMgr.instance.s_move);
                                    });
                                }
                                if (b.name == "BtnMinus10")
                                {
                                    b.interactable = c - 10 > 0;
                                    b.onClick.RemoveAllListeners();
                                    b.onClick.AddListener(() =>
                                    {
                                        count.Set(c - 10);
                                        RefreshPanel();
                                        SoundMgr.instance.PlaySound(SoundMgr.instance.s_move);
                                    });
                                }
                                if (b.name == "BtnMinus1")
                                {
                                    b.interactable = c - 1 > 0;
                                    b.onClick.RemoveAllListeners();
                                    b.onClick.AddListener(() =>
                                    {
                                        count.Set(c - 1);
                                        RefreshPanel();
                                        SoundMgr.instance.PlaySound(SoundMgr.instance.s_move);
                                    });
                                }
                            }
                        }
                    }
                }

                foreach (Button bt in storePanel.GetComponentsInChildren<Button>())
                {
                    if( bt.name == "Button_prev")
                    {
                        if (storeId <= 0)
                        {
                            bt.interactable = false;
                        }
                        else
                        {
                            bt.interactable = true;
                        }
                    }
                    if (bt.name == "Button_next")
                    {
                        if(storeId + 1 >= _storePage.Length)
                        {
                            bt.interactable = false;
                        }
                        else
                        {
                            bt.interactable = true; 
                        }
                    }
                }

                break;
            case (int)DataType.PANEL_TYPE.SERVICE:
                InactivePanels();
                servicePanel.SetActive(true);
                break;
            case (int)DataType.PANEL_TYPE.COMPOSE: //compose
                InactivePanels();
                composePanel.SetActive(true);

                StringBuilder composeSb = new StringBuilder();
                int price_1 = 0;
                int price_2 = 0;
                int price_3 = 0;
                
                Text _text_p_1 = null;
                Text _text_p_2 = null;
                Text _text_p_3 = null;
                
                bool _is_count_enough = false;
                bool _is_enough_1 = false;
                bool _is_enough_2 = false;
                bool _is_enough_3 = false;

                switch (composeTarget)
                {
                    case DataType.MATERIAL_TYPE.SUPERFOOD:
                        composeMaterial = DataType.MATERIAL_TYPE.FOOD;
                        price_1 = 4500000;
                        price_2 = 30;
                        price_3 = 90;
                        break;
                    case DataType.MATERIAL_TYPE.FABRIC:
                        composeMaterial = DataType.MATERIAL_TYPE.WOOD;
                        price_1 = 1500000;
                        price_2 = 20;
                        price_3 = 80;
                        break;
                    case DataType.MATERIAL_TYPE.BRICK:
                        composeMaterial = DataType.MATERIAL_TYPE.STONE;
                        price_1 = 1500000;
                        price_2 = 20;
                        price_3 = 80;
                        break;
                    case DataType.MATERIAL_TYPE.BOLT:
                        composeMaterial = DataType.MATERIAL_TYPE.METAL;
                        price_1 = 4000000;
                        price_2 = 30;
                        price_3 = 90;
                        break;
                }
                
                int count_total = DataMgr.instance.user.GetMaterialCount(composeMaterial);
                //비용1
                
                var total_price_1 = new DataType.IVal(price_1);
                total_price_1 = total_price_1.Mul(new DataType.IVal(composeCount));
                
                if (!total_price_1.BiggerThan(DataMgr.instance.user.money))
                {
                    _is_enough_1 = true;
                }
                
                //비용2
                var total_price_2 = new DataType.IVal(price_2);
                total_price_2 = total_price_2.Mul(new DataType.IVal(composeCount));
                
                if (!total_price_2.BiggerThan(DataMgr.instance.user.GetGold()))
                {
                    _is_enough_2 = true;
                }
                
                //비용3
                var total_price_3 = new DataType.IVal(price_3);
                total_price_3 = total_price_3.Mul(new DataType.IVal(composeCount));
                
                if (!total_price_3.BiggerThan(DataMgr.instance.user.GetGold()))
                {
                    _is_enough_3 = true;
                }

                if (count_total >= 3 * composeCount)
                {
                    _is_count_enough = true;
                }


                Text[] _texts_compose = composePanel.GetComponentsInChildren<Text>();
                for (int i = 0; i < _texts_compose.Length; i++)
                {
                    Text _t = _texts_compose[i];
                    composeSb.Length = 0;
                    if (_t.name == "Text_1") //수량
                    {
                        composeSb.Append(count_total.ToString());
                        composeSb.Append("/");
                        composeSb.Append(3 * composeCount);
                        _t.text = composeSb.ToString();

                        if(_is_count_enough)
                        {
                            _t.color = new Color(0f / 255f, 0f / 255f, 0f / 255f, 1f);
                        }
                        else
                        {
                            _t.color = new Color(255 / 255f, 0f / 255f, 0f / 255f, 1f);
                        }
                    }
                    if (_t.name == "Text_2") //수량
                    {
                        _t.text = string.Format(DataMgr.instance.GetLocalText("composeTo"), composeCount);
                    }

                    if (_t.name == "Text_count")
                    {
                        _t.text = DataMgr.instance.GetLocalText("count");
                    }

                    if (_t.name == "Text_compose_1" || _t.name == "Text_compose_2" || _t.name == "Text_compose_3")
                    {
                        var sep = new string[] { "_" };
                        var token = _texts_compose[i].name.Split(sep, StringSplitOptions.None);
                        int idx = Convert.ToInt32(token[token.Length - 1]);
                        
                        bool isEnough_price = false;
                        DataType.IVal price = null;
                        int per = 0;
                        switch (idx)
                        {
                            case 1:
                                isEnough_price = _is_enough_1;
                                price = total_price_1;
                                per = 10;
                                break;
                            case 2:
                                isEnough_price = _is_enough_2;
                                price = total_price_2;
                                per = 50;
                                break;
                            case 3:
                                isEnough_price = _is_enough_3;
                                price = total_price_3;
                                per = 100;
                                break;
                        }

                        _t.text = DataMgr.instance.GetLocalText("compose");

                        Button bt = _t.transform.parent.gameObject.GetComponent<Button>();
                        if (isEnough_price && _is_count_enough)
                        {
                            bt.interactable = true;
                            _t.color = new Color(0f / 255f, 0f / 255f, 0f / 255f, 1f);
                            bt.onClick.RemoveAllListeners();
                            bt.onClick.AddListener(() =>
                            {
                                DataMgr.instance.user.SubMaterialCount(composeMaterial, 3 * composeCount);
                                if( idx == 1)
                                {
                                    DataMgr.instance.user.SubMoney(price);
                                }
                                else
                                {
                                    DataMgr.instance.user.SubGold(price);
                                }

                                int rnd = UnityEngine.Random.Range(0, 100);
                                if (rnd < per)
                                {
                                    DataMgr.instance.user.AddMaterialCount(composeTarget, composeCount, false);
                                    GameMgr.instance.ShowAdBanner(DataType.BANNER_TYPE.COMPOSE, composeMaterial, (int)composeTarget, true);

                                    sb.Length = 0;
                                    sb.Append("combice_success_");
                                    switch (composeTarget)
                                    {
                                        case DataType.MATERIAL_TYPE.SUPERFOOD:
                                            sb.Append("superfood");
                                            break;
                                        case DataType.MATERIAL_TYPE.FABRIC:
                                            sb.Append("fabric");
                                            break;
                                        case DataType.MATERIAL_TYPE.BRICK:
                                            sb.Append("brick");
                                            break;
                                        case DataType.MATERIAL_TYPE.BOLT:
                                            sb.Append("bolt");
                                            break;
                                    }
                                    {
                                        int c = PlayerPrefs.GetInt(sb.ToString());
                                        c++;
                                        PlayerPrefs.SetInt(sb.ToString(), c);
                                        if (c == 1 || c == 3 || c == 5 || c == 10 || c == 15 || c == 20 || c == 25 || c == 30 || c == 35 || c == 40 || c == 45)
                                        {
                                            sb.Append(" ");
                                            sb.Append(c.ToString());
                                            AdbrixMgr.instance.Adbrix_retention(sb.ToString());
                                        }
                                        else if (c == 50)
                                        {
                                            sb.Append(" 50over");
                                            AdbrixMgr.instance.Adbrix_retention(sb.ToString());
                                        }
                                    }
                                }
                                else
                                {
                                    rnd = UnityEngine.Random.Range(0, 6);
                                    DataType.TRASH_TYPE tt = (DataType.TRASH_TYPE)rnd;
                                    DataMgr.instance.user.AddTrashCount(tt, composeCount);
                                    GameMgr.instance.ShowAdBanner(DataType.BANNER_TYPE.COMPOSE, composeMaterial, (int)tt, false);
                                    sb.Length = 0;
                                    sb.Append("combice_fail_");
                                    switch (composeTarget)
                                    {
                                        case DataType.MATERIAL_TYPE.SUPERFOOD:
                                            sb.Append("superfood");
                                            break;
                                        case DataType.MATERIAL_TYPE.FABRIC:
                                            sb.Append("fabric");
                                            break;
                                        case DataType.MATERIAL_TYPE.BRICK:
                                            sb.Append("brick");
                                            break;
                                        case DataType.MATERIAL_TYPE.BOLT:
                                            sb.Append("bolt");
                                            break;
                                    }
                                    {
                                        int c = PlayerPrefs.GetInt(sb.ToString());
                                        c++;
                                        PlayerPrefs.SetInt(sb.ToString(), c);
                                        if (c == 1 || c == 3 || c == 5 || c == 10 || c == 15 || c == 20 || c == 25 || c == 30 || c == 35 || c == 40 || c == 45)
                                        {
                                            sb.Append(" ");
                                            sb.Append(c.ToString());
                                            AdbrixMgr.instance.Adbrix_retention(sb.ToString());
                                        }
                                        else if (c == 50)
                                        {
                                            sb.Append(" 50over");
                                            AdbrixMgr.instance.Adbrix_retention(sb.ToString());
                                        }
                                    }
                                }

                                DataMgr.instance.CheckQuestComplete(DataType.QUEST_TYPE.COMPOSE, new DataType.IVal((int)composeTarget));

                                DataMgr.instance.SaveUserData();
                            }
                         );
                        }
                        else
                        {
                            bt.interactable = false;
                            _t.color = new Color(255 / 255f, 0f / 255f, 0f / 255f, 1f);
                        }
                    }

                    if (_t.name == "Text_price_1" || _t.name == "Text_price_2" || _t.name == "Text_price_3")
                    {
                        var sep = new string[] { "_" };
                        var token = _texts_compose[i].name.Split(sep, StringSplitOptions.None);
                        int idx = Convert.ToInt32(token[token.Length - 1]);
                        

                        DataType.IVal price = null;
                        bool isEnough_price = false;
                        switch (idx)
                        {
                            case 1:
                                isEnough_price = _is_enough_1;
                                price = total_price_1;
                                _text_p_1 = _texts_compose[i];
                                break;
                            case 2:
                                isEnough_price = _is_enough_2;
                                price = total_price_2;
                                _text_p_2 = _texts_compose[i];
                                break;
                            case 3:
                                isEnough_price = _is_enough_3;
                                price = total_price_3;
                                _text_p_3 = _texts_compose[i];
                                break;
                        }
                        _texts_compose[i].text = price.ToString();

                        if (isEnough_price)
                        {
                            _texts_compose[i].color = new Color(0f / 255f, 0f / 255f, 0f / 255f, 1f);
                        }
                        else
                        {
                            _texts_compose[i].color = new Color(255 / 255f, 0f / 255f, 0f / 255f, 1f);
                        }
                    }

                    if (_t.name == "Text_per_1" || _t.name == "Text_per_2" || _t.name == "Text_per_3")
                    {
                        var sep = new string[] { "_" };
                        var token = _texts_compose[i].name.Split(sep, StringSplitOptions.None);
                        int idx = Convert.ToInt32(token[token.Length - 1]);

                        int per = 0;
                        switch (idx)
                        {
                            case 1:
                                per = 10;
                                break;
                            case 2:
                                per = 50;
                                break;
                            case 3:
                                per = 100;
                                break;
                        }

                        _t.text = string.Format(DataMgr.instance.GetLocalText("successPer"), per);
                    }

                    if (_t.name == "Text_plus")
                    {
                        Button bt = _t.transform.parent.gameObject.GetComponent<Button>();
                        bt.onClick.RemoveAllListeners();
                        bt.onClick.AddListener(() =>
                        {
                            composeCount += 1;
                            RefreshPanel();
                        }
                     );

                        if (composeCount >= 100)
                        {
                            bt.interactable = false;
                        }
                        else
                        {
                            bt.interactable = true;
                        }
                    }

                    if (_t.name == "Text_minus")
                    {
                        Button bt = _t.transform.parent.gameObject.GetComponent<Button>();
                        bt.onClick.RemoveAllListeners();
                        bt.onClick.AddListener(() =>
                        {
                            composeCount -= 1;
                            RefreshPanel();
                        }
                     );

                        if (composeCount <= 1)
                        {
                            bt.interactable = false;
                        }
                        else
                        {
                            bt.interactable = true;
                        }
                    }

                    if (_t.name == "Text_plus_10")
                    {
                        Button bt = _t.transform.parent.gameObject.GetComponent<Button>();
                        bt.onClick.RemoveAllListeners();
                        bt.onClick.AddListener(() =>
                        {
                            composeCount += 10;
                            RefreshPanel();
                        }
                     );

                        if (composeCount + 10 > 100)
                        {
                            bt.interactable = false;
                        }
                        else
                        {
                            bt.interactable = true;
                        }
                    }

                    if (_t.name == "Text_minus_10")
                    {
                        Button bt = _t.transform.parent.gameObject.GetComponent<Button>();
                        bt.onClick.RemoveAllListeners();
                        bt.onClick.AddListener(() =>
                        {
                            composeCount -= 10;
                            RefreshPanel();
                        }
                     );

                        if (composeCount - 10 < 1)
                        {
                            bt.interactable = false;
                        }
                        else
                        {
                            bt.interactable = true;
                        }
                    }
                }

                sb.Length = 0;
                sb.Append("001_UI/icon_");
                composeSb.Length = 0;
                composeSb.Append("001_UI/icon_");
                switch (composeTarget)
                {
                    case DataType.MATERIAL_TYPE.SUPERFOOD:
                        composeSb.Append("superfood");
                        sb.Append("food");
                        break;
                    case DataType.MATERIAL_TYPE.FABRIC:
                        composeSb.Append("fabric");
                        sb.Append("wood");
                        break;
                    case DataType.MATERIAL_TYPE.BRICK:
                        composeSb.Append("brick");
                        sb.Append("stone");
                        break;
                    case DataType.MATERIAL_TYPE.BOLT:
                        composeSb.Append("bolt");
                        sb.Append("metal");
                        break;
                }


                Image[] _image_comp = composePanel.GetComponentsInChildren<Image>();
                for (int i = 0; i < _image_comp.Length; i++)
                {
                    Image _img = _image_comp[i];
                    Text _t = null;

                    if (_img.name == "Image1")
                    {
                        Sprite sp = Resources.Load<Sprite>(sb.ToString());
                        _img.sprite = sp;
                    }
                    if (_img.name == "Image2")
                    {
                        Sprite sp = Resources.Load<Sprite>(composeSb.ToString());
                        _img.sprite = sp;
                    }

                    if (_image_comp[i].name == "Image_pay_1" || _image_comp[i].name == "Image_pay_2" || _image_comp[i].name == "Image_pay_3")
                    {
                        var sep = new string[] { "_" };
                        var token = _image_comp[i].name.Split(sep, StringSplitOptions.None);
                        int idx = Convert.ToInt32(token[token.Length - 1]);

                        sb.Length = 0;
                        sb.Append("001_UI/");
                        switch (idx)
                        {
                            case 1:
                                sb.Append("money");
                                _t = _text_p_1;
                                break;
                            case 2:
                                sb.Append("icon_gold");
                                _t = _text_p_2;
                                break;
                            case 3:
                                sb.Append("icon_gold");
                                _t = _text_p_3;
                                break;
                        }

                        Sprite sp = Resources.Load<Sprite>(sb.ToString());
                        _image_comp[i].sprite = sp;


                        float width_1 = _image_comp[i].preferredWidth;
                        float width_2 = _t.preferredWidth;
                        RectTransform rt = _t.GetComponent<RectTransform>();
                        rt.anchoredPosition = new Vector2((width_1 + 20) / 2f, rt.anchoredPosition.y);

                        RectTransform rt2 = _img.GetComponent<RectTransform>();
                        rt2.anchoredPosition = new Vector2(rt.anchoredPosition.x - (width_2 / 2) - (width_1 / 2) - 20, rt2.anchoredPosition.y);
                    }
                }
                break;

            case 12:
                InactivePanels();
                collectionPanelType = 12;

                ShowTabCollection();
                hiddenPanel.SetActive(true);

                var info_hn = DataMgr.instance._hiddenData[hiddenIdx];
                int hiddenId = info_hn.id;
                bool isOwn_hn = DataMgr.instance.user.IsHaveGinseng(hiddenId);
                bool isNew_hn = DataMgr.instance.user.IsNewHiddenGinseng(hiddenId);

                if (!isNew_hn && !isRefresh)
                {
                    int newId = DataMgr.instance.user.GetNewGinseng();
                    if (newId != -1 && newId > 10000)
                    {
                        hiddenIdx = DataMgr.instance._hiddenData.FindIndex(x => { return x.id == newId; });
                        RefreshPanel();
                        return;
                    }
                }

                StringBuilder sb_hn = new StringBuilder();

                sb.Length = 0;
                sb.Append("ginseng"); sb.Append(hiddenId.ToString());
                Sprite sp_hn = Resources.Load<Sprite>(sb.ToString());

                Image[] _images_hn = hiddenPanel.GetComponentsInChildren<Image>();
                for (int i = 0; i < _images_hn.Length; i++)
                {
                    if (_images_hn[i].name.Equals("Image1"))
                    {
                        _images_hn[i].sprite = sp_hn;

                        if (isOwn_hn)
                            _images_hn[i].color = new Color(255 / 255f, 255 / 255f, 255 / 255f, 255 / 255f);
                        else
                            _images_hn[i].color = new Color(0f / 255f, 0f / 255f, 0f / 255f, 255f / 255f);
                        _images_hn[i].SetNativeSize();
                    }
                    else if (_images_hn[i].name.Equals("Image_notice"))
                    {
                        if (isNew_hn)
                            _images_hn[i].color = new Color(255f / 255f, 255f / 255f, 255f / 255f, 255f / 255f);
                        else
                            _images_hn[i].color = new Color(255f / 255f, 255f / 255f, 255f / 255f, 0f / 255f);
                    }
                }

                bool[] hintOpen = new bool[(int)DataType.HINT_TYPE.MAX];
                for (int i = 0; i < (int)DataType.HINT_TYPE.MAX; i++)
                {
                    hintOpen[i] = DataMgr.instance.user.IsOpenHint(hiddenId, i + 1);
                    _hintBtn[i].gameObject.SetActive(!hintOpen[i] && !isOwn_hn);
                }

                Text[] _texts_hn = hiddenPanel.GetComponentsInChildren<Text>();
                for (int i = 0; i < _texts_hn.Length; i++)
                {
                    if (_texts_hn[i].name == "Text_name")
                    {
                        if (isOwn_hn)
                        {
                            sb.Length = 0;
                            sb.Append("ginsengName_");
                            sb.Append(hiddenId.ToString());
                            _texts_hn[i].text = DataMgr.instance.GetLocalText(sb.ToString());
                        }
                        else
                        {
                            sb.Length = 0;
                            sb.Append("???????");
                            _texts_hn[i].text = sb.ToString();
                        }
                    }

                    if (_texts_hn[i].name == "Text_desc")
                    {
                        if (isOwn_hn)
                        {
                            sb.Length = 0;
                            sb.Append("ginsengSay_");
                            sb.Append(hiddenId.ToString());
                            _texts_hn[i].text = DataMgr.instance.GetLocalText(sb.ToString());
                        }
                        else
                        {
                            sb.Length = 0;
                            sb.Append("???????");
                            _texts_hn[i].text = sb.ToString();
                        }
                    }

                    DataType.CollectionInfo collectionInfo = DataMgr.instance.user.GetCollectionInfo(hiddenId);

                    if (_texts_hn[i].name == "Text_count")
                    {
                        if (isOwn_hn)
                        {
                            if (collectionInfo != null)
                            {
                                sb.Length = 0;
                                sb.Append("collectionCount");
                                _texts_hn[i].text = string.Format(DataMgr.instance.GetLocalText(sb.ToString()), collectionInfo.count.Get().ToString());
                            }
                            else
                            {
                                sb.Length = 0;
                                sb.Append(string.Empty);
                                _texts_hn[i].text = sb.ToString();
                            }
                        }
                        else
                        {
                            sb.Length = 0;
                            sb.Append(string.Empty);
                            _texts_hn[i].text = sb.ToString();
                        }
                    }

                    if (_texts_hn[i].name == "Text_year")
                    {
                        if (isOwn_hn)
                        {
                            if (collectionInfo != null)
                            {
                                sb.Length = 0;
                                sb.Append("bestYear");
                                _texts_hn[i].text = string.Format(DataMgr.instance.GetLocalText(sb.ToString()), collectionInfo.bestYear.Get().ToString());
                            }
                            else
                            {
                                sb.Length = 0;
                                sb.Append(string.Empty);
                                _texts_hn[i].text = sb.ToString();
                            }
                        }
                        else
                        {
                            sb.Length = 0;
                            sb.Append(string.Empty);
                            _texts_hn[i].text = sb.ToString();
                        }
                    }

                    if (_texts_hn[i].name == "Text_reward")
                    {
                        if (isOwn_hn)
                        {
                            if (collectionInfo != null)
                            {
                                sb.Length = 0;
                                sb.Append(string.Format(DataMgr.instance.GetLocalText("oriReward"), info_hn.or.ToString()));
                                sb.Append("\n");
                                sb.Append(string.Format(DataMgr.instance.GetLocalText("bestReward"), collectionInfo.bestReward.ToString()));
                                _texts_hn[i].text = sb.ToString();
                            }
                            else
                            {
                                sb.Length = 0;
                                sb.Append(string.Empty);
                                _texts_hn[i].text = sb.ToString();
                            }
                        }
                        else
                        {
                            sb.Length = 0;
                            sb.Append(string.Empty);
                            _texts_hn[i].text = sb.ToString();
                        }
                    }

                    if (_texts_hn[i].name == "Text_hint1" || _texts_hn[i].name == "Text_hint2" || _texts_hn[i].name == "Text_hint3" || _texts_hn[i].name == "Text_hint4")
                    {
                        string name = _texts_hn[i].name;
                        int idx = Convert.ToInt32(name[name.Length - 1].ToString());

                        if (hintOpen[idx - 1] || isOwn_hn)
                        {
                            sb.Length = 0;
                            sb.Append("hint_");
                            sb.Append(hiddenId.ToString());
                            sb.Append("_");
                            sb.Append(idx);

                            sb_hn.Length = 0;
                            sb_hn.Append(DataMgr.instance.GetLocalText("hint"));
                            sb_hn.Append(idx.ToString());
                            sb_hn.Append(": ");
                            sb_hn.Append(DataMgr.instance.GetLocalText(sb.ToString()));


                            _texts_hn[i].text = sb_hn.ToString();
                        }
                        else
                        {
                            sb.Length = 0;
                            sb.Append(string.Empty);
                            _texts_hn[i].text = sb.ToString();
                        }
                    }

                    if (_texts_hn[i].name == "Text_hintBtn1" || _texts_hn[i].name == "Text_hintBtn2" || _texts_hn[i].name == "Text_hintBtn3" || _texts_hn[i].name == "Text_hintBtn4")
                    {
                        string name = _texts_hn[i].name;
                        int idx = Convert.ToInt32(name[name.Length - 1].ToString());

                        Button bt = _hintBtn[idx - 1];

                        bool isLockIdx = false;
                        if (idx == 4 && !isOwn_hn)
                        {
                            if (!hintOpen[0] || !hintOpen[1] || !hintOpen[2])
                            {
                                isLockIdx = true;
                            }
                        }

                        bt.onClick.RemoveAllListeners();
                        bt.onClick.AddListener(() =>
                        {
                            GameMgr.instance.ShowAskHint(info_hn, idx);
                        }
                     );

                        bt.interactable = !isLockIdx;
                        if (isLockIdx)
                        {
                            _texts_hn[i].text = DataMgr.instance.GetLocalText("seeHintLock");
                        }
                        else if (idx == 1)
                        {
                            _texts_hn[i].text = DataMgr.instance.GetLocalText("seeHint");
                        }
                        else
                        {
                            DataType.IVal cost = null;
                            switch (idx)
                            {
                                case 2:
                                    cost = info_hn.or.Div(new DataType.IVal(10));
                                    break;
                                case 3:
                                    cost = new DataType.IVal(10000);
                                    break;
                                case 4:
                                    cost = new DataType.IVal(5000);
                                    break;
                            }

                            _texts_hn[i].text = string.Format(DataMgr.instance.GetLocalText("seeHintCost"), cost.ToString());
                        }
                    }

                    if (_texts_hn[i].name == "Text_prev")
                    {
                        Button bt = _texts_hn[i].gameObject.transform.parent.gameObject.GetComponent<Button>();
                        if (hiddenIdx <= 0)
                        {
                            bt.interactable = false;
                        }
                        else
                        {
                            bt.interactable = true;
                        }
                    }

                    if (_texts_hn[i].name == "Text_next")
                    {
                        Button bt = _texts_hn[i].gameObject.transform.parent.gameObject.GetComponent<Button>();
                        if (hiddenIdx + 1 >= DataMgr.instance._hiddenData.Count)
                        {
                            bt.interactable = false;
                        }
                        else
                        {
                            bt.interactable = true;
                        }
                    }

                    if (_texts_hn[i].name == "Text_share")
                    {
                        _texts_hn[i].text = DataMgr.instance.GetLocalText("share");
                        Button bt = _texts_hn[i].gameObject.transform.parent.gameObject.GetComponent<Button>();
                        if (!isOwn_hn)
                        {
                            bt.interactable = false;
                        }
                        else
                        {
                            bt.interactable = true;
                        }

                    }

                    if (_texts_hn[i].name == "Text_number")
                    {
                        //number
                        int count = GameMgr.instance.ginsengCount_hidden;
                        int per = count * 100 / DataMgr.instance._hiddenData.Count;
                        sb.Length = 0;
                        sb.Append("Hidden No.");
                        sb.Append((hiddenIdx + 1).ToString());
                        sb.Append("\n");
                        sb.Append(DataMgr.instance.GetLocalText("obtainRate"));
                        sb.Append(per.ToString());
                        sb.Append("%");
                        sb.Append(" (");
                        sb.Append(count.ToString());
                        sb.Append("/");
                        sb.Append(DataMgr.instance._hiddenData.Count);
                        sb.Append(")");

                        _texts_hn[i].text = sb.ToString();
                    }

                    if (_texts_hn[i].name == "Text_alert")
                    {
                        sb.Length = 0;
                        _texts_hn[i].text = sb.ToString();
                    }
                }


                break;

            case (int)DataType.PANEL_TYPE.MATERIAL_INFO: //material info
                InactivePanels();
                materialInfoPanel.SetActive(true);
                sb.Length = 0;
                sb.Append("001_UI/");
                switch (infoMaterial)
                {
                    case DataType.MATERIAL_TYPE.FOOD:
                        sb.Append("icon_food");
                        break;
                    case DataType.MATERIAL_TYPE.SUPERFOOD:
                        sb.Append("icon_superfood");
                        break;
                    case DataType.MATERIAL_TYPE.WOOD:
                        sb.Append("icon_wood");
                        break;
                    case DataType.MATERIAL_TYPE.STONE:
                        sb.Append("icon_stone");
                        break;
                    case DataType.MATERIAL_TYPE.METAL:
                        sb.Append("icon_metal");
                        break;
                    case DataType.MATERIAL_TYPE.FABRIC:
                        sb.Append("icon_fabric");
                        break;
                    case DataType.MATERIAL_TYPE.BRICK:
                        sb.Append("icon_brick");
                        break;
                    case DataType.MATERIAL_TYPE.BOLT:
                        sb.Append("icon_bolt");
                        break;
                    case DataType.MATERIAL_TYPE.RANDOM_BOX_HIGH:
                        sb.Append("icon_randombox_2");
                        break;
                }
                Sprite sp_materialInfo = Resources.Load<Sprite>(sb.ToString());
                materialImage.sprite = sp_materialInfo;

                Text[] _texts_mateInfo = materialInfoPanel.GetComponentsInChildren<Text>();
                for (int i = 0; i < _texts_mateInfo.Length; i++)
                {
                    if (_texts_mateInfo[i].name == "Text_materialName")
                    {
                        sb.Length = 0;
                        switch (infoMaterial)
                        {
                            case DataType.MATERIAL_TYPE.FOOD:
                                sb.Append("m_food");
                                break;
                            case DataType.MATERIAL_TYPE.SUPERFOOD:
                                sb.Append("m_superfood");
                                break;
                            case DataType.MATERIAL_TYPE.WOOD:
                                sb.Append("m_wood");
                                break;
                            case DataType.MATERIAL_TYPE.STONE:
                                sb.Append("m_stone");
                                break;
                            case DataType.MATERIAL_TYPE.METAL:
                                sb.Append("m_metal");
                                break;
                            case DataType.MATERIAL_TYPE.FABRIC:
                                sb.Append("m_fabric");
                                break;
                            case DataType.MATERIAL_TYPE.BRICK:
                                sb.Append("m_brick");
                                break;
                            case DataType.MATERIAL_TYPE.BOLT:
                                sb.Append("m_bolt");
                                break;
                            case DataType.MATERIAL_TYPE.RANDOM_BOX_HIGH:
                                sb.Append("m_randombox");
                                break;
                        }
                        _texts_mateInfo[i].text = DataMgr.instance.GetLocalText(sb.ToString());
                    }

                    if (_texts_mateInfo[i].name == "Text_materialDesc")
                    {
                        sb.Length = 0;
                        switch (infoMaterial)
                        {
                            case DataType.MATERIAL_TYPE.FOOD:
                                sb.Append("m_food_desc");
                                break;
                            case DataType.MATERIAL_TYPE.SUPERFOOD:
                                sb.Append("m_superfood_desc");
                                break;
                            case DataType.MATERIAL_TYPE.WOOD:
                                sb.Append("m_wood_desc");
                                break;
                            case DataType.MATERIAL_TYPE.STONE:
                                sb.Append("m_stone_desc");
                                break;
                            case DataType.MATERIAL_TYPE.METAL:
                                sb.Append("m_metal_desc");
                                break;
                            case DataType.MATERIAL_TYPE.FABRIC:
                                sb.Append("m_fabric_desc");
                                break;
                            case DataType.MATERIAL_TYPE.BRICK:
                                sb.Append("m_brick_desc");
                                break;
                            case DataType.MATERIAL_TYPE.BOLT:
                                sb.Append("m_bolt_desc");
                                break;
                            case DataType.MATERIAL_TYPE.RANDOM_BOX_HIGH:
                                sb.Append("m_randombox_desc");
                                break;
                        }
                        _texts_mateInfo[i].text = DataMgr.instance.GetLocalText(sb.ToString());
                    }
                }
                break;
        }

    }

    #region setting
    public void SwitchSound()
    {
        DataMgr.instance.isSoundOn = !DataMgr.instance.isSoundOn;
        if (DataMgr.instance.isSoundOn)
        {
            PlayerPrefs.SetInt("isSoundOff", 0);
        }
        else
        {
            PlayerPrefs.SetInt("isSoundOff", 1);
        }
        RefreshPanel();
    }
    public void GoCafe()
    {
        Application.OpenURL("https://cafe.example/ginsengking");
    }

    public void Restore()
    {
        InAppPurchaser.instance.RestorePurchase();
    }
    public void ShowCouponInput()
    {
        GameMgr.instance.ShowAdBanner(DataType.BANNER_TYPE.COUPON, DataType.MATERIAL_TYPE.FABRIC, 0, false);
    }
    #endregion
    public void Prev()
    {
        bool isRefresh = false;

        switch(type)
        {
            case 1:
                houseId--;
                isRefresh = true;
                SoundMgr.instance.PlaySound(SoundMgr.instance.s_click);
                break;
            case 2:
                itemId--;
                break;
            case (int)DataType.PANEL_TYPE.COLLECTION:
                ginsengIdx--;
                break;
            case (int)DataType.PANEL_TYPE.PET:
                petId--;
                break;
            case (int)DataType.PANEL_TYPE.STORE:
                storeId--;
                break;
			case 12:
				hiddenIdx--;
				break;
        }
        ShowPanel(this.type, isRefresh);
    }

    public void Next()
    {
        bool isRefresh = false;

        switch (type)
        {
            case 1:
                houseId++;
                isRefresh = true;
                SoundMgr.instance.PlaySound(SoundMgr.instance.s_click);
                break;
            case 2:
                itemId++;
                break;
            case (int)DataType.PANEL_TYPE.COLLECTION:
                ginsengIdx++;
                break;
            case (int)DataType.PANEL_TYPE.PET:
                petId++;
                break;
            case (int)DataType.PANEL_TYPE.STORE:
                storeId++;
                break;
			case 12:
				hiddenIdx++;
				break;
        }
        ShowPanel(this.type, isRefresh);
    }

    private string GetDecimal(string tenths)
    {
        int length = tenths.Length;
        if (length == 1)
        {
            tenths = tenths.Insert(0, "0.");
        }
        else
        {
            tenths = tenths.Insert(length - 1, ".");
        }
        return tenths;
    }

    private string GetRemainTime(double t)
    {
        int d = (int)(t / 86400f);
        t = t - d * 86400;
        int h = (int)(t / 3600f);
        t = t - h * 3600;
        int m = (int)(t / 60f);
        int s = (int)(t % 60f);

        sb.Length = 0;

        if (d > 0)
        {
            sb.Append(d.ToString());
            sb.Append(DataMgr.instance.GetLocalText("day"));
        }
        if (h > 0)
        {
            sb.Append(h.ToString());
            sb.Append(DataMgr.instance.GetLocalText("hour"));
        }
        if (m > 0)
        {
            sb.Append(m.ToString());
            sb.Append(DataMgr.instance.GetLocalText("min"));
        }
        if (s > 0)
        {
            if( sb.Length > 0)
                sb.Append(" ");

            sb.Append(s.ToString());
            sb.Append(DataMgr.instance.GetLocalText("sec"));
        }

        if (sb.Length == 0)
        {
            sb.Append("0");
            sb.Append(DataMgr.instance.GetLocalText("sec"));
        }

        if (sb.Length > 0)
            sb.Append(DataMgr.instance.GetLocalText("remain"));

        return sb.ToString();
    }
    void ChoiceHouse()
    {
        DataMgr.instance.user.ChoiceHouse(houseId);
        ShowPanel(1);
    }
    void ConstructHouse()
    {
        DataMgr.instance.user.ConstructHouse(houseId);
        ShowPanel(1);
    }
    public void RefreshPanel()
    {
        ShowPanel(type, true);
    }

	void RecvQuestReward( int id)
	{
		DataMgr.instance.RecvQuestReward(id);
	}

    public void RefreshPlayTimeText()
    {
        this.playTimeText.text = GameMgr.instance.GetPlayTime();
    }

    public Button[] _hintBtn;

    void ShowTabCollection()
    {
        if (!tab_collection.activeSelf)
            tab_collection.SetActive(true);

        var buttons = tab_collection.GetComponentsInChildren<Button>();
        foreach (Button bt in buttons)
        {
            if (bt.name == "Button_normalGinseng")
            {
                Text _t = bt.GetComponentInChildren<Text>();
                _t.text = DataMgr.instance.GetLocalText("normal");
                Image[] _notices = bt.GetComponentsInChildren<Image>();
                for (int i = 0; i < _notices.Length; i++)
                {
                    if (_notices[i].name == "Image_notice")
                    {
                        if (PlayerPrefs.GetInt("isNoticeCollection") == 1)
                        {
                            _notices[i].gameObject.SetActive(true);
                        }
                        else
                        {
                            _notices[i].gameObject.SetActive(false);
                        }
                    }
                }
                if (this.type == (int)DataType.PANEL_TYPE.COLLECTION)
                {
                    bt.interactable = false;
                }
                else
                {
                    bt.interactable = true;
                }
            }
            else
            {
                Text _t = bt.GetComponentInChildren<Text>();
                _t.text = DataMgr.instance.GetLocalText("hidden");
                Image[] _notices = bt.GetComponentsInChildren<Image>();
                for (int i = 0; i < _notices.Length; i++)
                {
                    if (_notices[i].name == "Image_notice")
                    {
                        if (PlayerPrefs.GetInt("isNoticeHidden") == 1)
                        {
                            _notices[i].gameObject.SetActive(true);
                        }
                        else
                        {
                            _notices[i].gameObject.SetActive(false);
                        }
                    }
                }
                if (this.type == 12)
                {
                    bt.interactable = false;
                }
                else
                {
                    bt.interactable = true;
                }
            }
        }
    }

    void ShowTabStore()
    {
        if (!tab_store.activeSelf)
            tab_store.SetActive(true);

        Button[] _btn = tab_store.GetComponentsInChildren<Button>();
        for (int i = 0; i < _btn.Length; i++)
        {
            Button bt = _btn[i];
            var sep = new string[] { "_" };
            var token = bt.name.Split(sep, StringSplitOptions.None);
            int id = Convert.ToInt32(token[1]);
            
            bt.onClick.RemoveAllListeners();
            bt.onClick.AddListener(() =>
            {
                storeId = id;
                RefreshPanel();
                SoundMgr.instance.PlaySound(SoundMgr.instance.s_click);
            }
            );
            if (id == storeId)
                bt.interactable = false;
            else
                bt.interactable = true;

            sb.Length = 0;
            sb.Append("store_tab_");
            sb.Append(id.ToString());

            bt.GetComponentInChildren<Text>().text = DataMgr.instance.GetLocalText(sb.ToString());
        }
    }

    public void SeeCoupon()
    {
        Application.OpenURL("https://cafe.example/ginsengking?iframe_url=/ArticleList.nhn%3Fsearch.clubid=29581589%26search.menuid=14%26search.boardtype=L");
    }
}
