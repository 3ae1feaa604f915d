/*
 * Loads the game's static tables and the player's save into one long-lived singleton, keeps
 * progress on disk, and tracks quest completion. Start fades in the logo (ShowBI), then ShowTitle
 * starts LoadTimer and SetConfig. StartLoadData is then called by SetConfig or ConfigTimer,
 * whichever runs first, and begins a chain of LoadData coroutines. Each link reads one encrypted
 * .bin from StreamingAssets into a list field and starts the next, ending in LoadUserData, which
 * reads or creates udf.bin, starts the save and backup loops and switches to MainScene. During
 * play, CheckQuestComplete updates counters in user and flags finished quests, RecvQuestReward
 * grants the reward and moves the quest line to its next step, and SaveUserData schedules a write
 * that SaveTimer performs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Text;
using System;
using System.Security.Cryptography;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml;
using UnityEngine.SceneManagement;

/// <summary>
/// Kept as a static singleton and carried into MainScene by GoGameScene. Many members reuse the
/// shared StringBuilder sb, so each use clears it first.
/// </summary>
public class DataMgr : MonoBehaviour
{
    /// <summary>
    /// LoadData maps each value to a StreamingAssets file name, and the load chain follows this
    /// same order. MAX has no case there.
    /// </summary>
    public enum DATA_TYPE
    {
        LOCALIZE = 0,
        HOUSE = 1,
        ITEM = 2,
        GINSENG = 3,
        LIMIT_TIME = 4,
        CHANCE_RATE = 5,
        BONUS_NUTRITION = 6,
        PET = 7,
        STORE = 8,
        QUEST_DATA_1 = 9,
        QUEST_DATA_2 = 10,
        QUEST_DATA_3 = 11,
        QUEST_DATA_4 = 12,
        QUEST_DATA_5 = 13,
        QUEST_DATA_6 = 14,
        QUEST_DATA_7 = 15,
        QUEST_DATA_8 = 16,
        MAX
    };

    /// <summary>
    /// Assigned in Awake, so it is set before any Start or coroutine in the scene runs. If two
    /// objects carry this component, the last one to wake wins.
    /// </summary>
    public static DataMgr instance = null;

    /// <summary>
    /// Its UTF-8 bytes become the Rijndael key for every encrypt and decrypt, so it must encode to
    /// 16, 24 or 32 bytes. It must also match the key the files were written with, or decryption
    /// fails.
    /// </summary>
    public string key;
    /// <summary>
    /// Formatted with a full file path, so ".../udf.bin" becomes ".../udf.bin.tmp". CopyToTmp
    /// writes that backup and BinaryDeserialize may read it.
    /// </summary>
    string tmpPath = "{0}.tmp";

    /// <summary>
    /// Scratch buffer created in Start and shared by most methods. A caller must finish reading it
    /// before calling another method that rebuilds it; LoadUserData rebuilds its path after
    /// InitUserData for this reason.
    /// </summary>
    StringBuilder sb;
    /// <summary>
    /// Set true only at the end of LoadUserData. LoadTimer reads it to decide whether loading
    /// stalled.
    /// </summary>
    bool isLoadDone = false;

    /// <summary>
    /// The three upgrade tables, filled from ltd.bin, crd.bin and bnd.bin. All three share the
    /// UpgradeInfo record layout.
    /// </summary>
    public List<DataType.UpgradeInfo> _upgrade_ltd = new List<DataType.UpgradeInfo>();
    public List<DataType.UpgradeInfo> _upgrade_crd = new List<DataType.UpgradeInfo>();
    public List<DataType.UpgradeInfo> _upgrade_bnd = new List<DataType.UpgradeInfo>();

    public List<DataType.PetInfo> _petData = new List<DataType.PetInfo>();
    public List<DataType.StoreInfo> _storeData = new List<DataType.StoreInfo>();

    /// <summary>
    /// Holds one live QuestInfo per quest line, numbered 1 to 8 in load order, so index equals
    /// number minus one. The eight lists below hold each line's step records, looked up by id.
    /// </summary>
    public List<DataType.QuestInfo> _questData = new List<DataType.QuestInfo>();
    public List<DataType.QuestData> _questData_1 = new List<DataType.QuestData>();
    public List<DataType.QuestData> _questData_2 = new List<DataType.QuestData>();
    public List<DataType.QuestData> _questData_3 = new List<DataType.QuestData>();
    public List<DataType.QuestData> _questData_4 = new List<DataType.QuestData>();
    public List<DataType.QuestData> _questData_5 = new List<DataType.QuestData>();
    public List<DataType.QuestData> _questData_6 = new List<DataType.QuestData>();
    public List<DataType.QuestData> _questData_7 = new List<DataType.QuestData>();
    public List<DataType.QuestData> _questData_8 = new List<DataType.QuestData>();

    /// <summary>
    /// Filled by SetLocalText from the language file. Keys containing "tip_" go to _tipTxt in file
    /// order instead of this dictionary.
    /// </summary>
    public Dictionary<string, string> _localTxt = new Dictionary<string, string>();
    public List<string> _tipTxt = new List<string>();
    public List<DataType.HouseInfo> _houseData = new List<DataType.HouseInfo>();
    public List<DataType.ItemInfo> _itemData = new List<DataType.ItemInfo>();
    public List<DataType.GinsengInfo> _ginsengData = new List<DataType.GinsengInfo>();
    /// <summary>
    /// Receives ginseng records whose id is 10000 or more. See SetGinsengData.
    /// </summary>
    public List<DataType.GinsengInfo> _hiddenData = new List<DataType.GinsengInfo>();

    /// <summary>
    /// Holds the coupon from the remote config in encrypted form; getActiveCoupon returns the plain
    /// text.
    /// </summary>
    public string activeCouponCode = string.Empty;

    /// <summary>
    /// Stays null until LoadUserData runs. SetQuestData, CheckQuestComplete and RecvQuestReward all
    /// dereference it, so they need loading to have finished.
    /// </summary>
    public DataType.UserData user = null;

    public bool isEnglish;
    public GameObject loadingText;
    public GameObject startButton;
    public SpriteRenderer titleSp;
    public SpriteRenderer BI;
    public GameObject copyright;
    public GameObject ver;

    /// <summary>
    /// Both values live in PlayerPrefs rather than udf.bin. They are read in LoadUserData and
    /// written in SaveUserDataNow.
    /// </summary>
    public int playTime;
    public int playYear;

    public bool isTestAd = false;
    public bool isDemonstration = false;
    public bool isAdOn = false;
    public bool isDebugMode = false;
    public bool isOldVer = false;
    public bool isSoundOn = false;

    /// <summary>
    /// Set by SaveUserData and cleared by SaveUserDataNow. SaveTimer checks it every half second,
    /// so many save requests in that window produce one file write.
    /// </summary>
    bool isNeedSave = false;
    //안드로이드 튜토리얼 카운트
    public int[] _tutorial;
    /// <summary>
    /// Counts keys containing "tuto_" while the language file loads. SetTutorial sizes _tutorial
    /// from it.
    /// </summary>
    public int tutorialCount = 0;

    /// <summary>
    /// Remote settings parsed from JSON in SetConfig. It stays null if that request fails.
    /// </summary>
    DataType.ConfigData config;
    public bool isLoadPuzzle = false;
    /// <summary>
    /// Guard that lets StartLoadData begin the load chain once even though both SetConfig and
    /// ConfigTimer call it.
    /// </summary>
    bool isStartLoadData = false;
    /// <summary>
    /// Only ever set to false in this class, when the config's iosOff value differs from the app
    /// version.
    /// </summary>
    public bool isIOSCouponOn;
    public bool isForceUpdate = false;
    /// <summary>
    /// Publishes the singleton early, before other objects' Start methods reach it.
    /// </summary>
    void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    void Start()
    {
        // The design ratio is width over height of a 1080x1920 portrait layout.
        float designAspect = 0.5625f; //1080*1920

        float screenRatio = (float)Screen.width / (float)Screen.height;
        // On screens narrower than the design, the camera height grows so the design width still
        // fits. For 1080x2340 the ratio is about 0.4615, so the size becomes 0.5625 / 0.4615 *
        // 9.6, about 11.7. On wider screens every CanvasScaler instead matches height.
        if (designAspect >= screenRatio)
        {
            Camera.main.orthographicSize = designAspect / screenRatio * 9.6f;
        }
        else
        {
            CanvasScaler[] canvasList = FindObjectsOfType<CanvasScaler>();
            for (int i = 0; i < canvasList.Length; i++)
            {
                canvasList[i].matchWidthOrHeight = 1.0f;
            }
        }

        // Keeps the device awake during loading and play.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        // Begins the startup sequence. ShowBI touches sb only after its fades, so assigning sb a
        // few lines later still happens before it is needed.
        StartCoroutine(ShowBI());

        // The shared builder must exist before ShowTitle or LoadData run; both run later than this
        // line.
        sb = new StringBuilder();
        isAdOn = true;
        isTestAd = false;
        isDemonstration = false;
        isDebugMode = false;
        isOldVer = false;

        // A missing "isSoundOff" key reads as 0, so sound defaults to on.
        isSoundOn = PlayerPrefs.GetInt("isSoundOff") == 0;
    }

    /// <summary>
    /// Encrypts the string's UTF-8 bytes with Rijndael in ECB mode with PKCS7 padding and returns
    /// Base64. Equal inputs always give equal outputs. An empty input still yields one padding
    /// block, and Decrypt reverses the result.
    /// </summary>
    public string EncryptData(string toEncrypt)
    {
        byte[] keyArray = Encoding.UTF8.GetBytes (key);
        byte[] toEncryptArray = Encoding.UTF8.GetBytes (toEncrypt);

        RijndaelManaged rijndael = new RijndaelManaged ();
        rijndael.Key = keyArray;
        rijndael.Mode = CipherMode.ECB;
        rijndael.Padding = PaddingMode.PKCS7;

        ICryptoTransform cTransform = rijndael.CreateEncryptor ();
        byte[] resultArray = cTransform.TransformFinalBlock (toEncryptArray, 0, toEncryptArray.Length);
        return System.Convert.ToBase64String (resultArray, 0, resultArray.Length);
    }

    /// <summary>
    /// Undoes EncryptData: Base64-decodes, decrypts with the same key and mode, and reads UTF-8.
    /// Input that is not valid Base64 throws FormatException.
    /// </summary>
    public string Decrypt(string toDecrypt)
    {
        byte[] keyArray = Encoding.UTF8.GetBytes (key);
        byte[] toDecryptArray = System.Convert.FromBase64String (toDecrypt);

        RijndaelManaged rijndael = new RijndaelManaged ();
        rijndael.Key = keyArray;
        rijndael.Mode = CipherMode.ECB;
        rijndael.Padding = PaddingMode.PKCS7;

        ICryptoTransform cTransform = rijndael.CreateDecryptor ();
        byte[] resultArray = cTransform.TransformFinalBlock (toDecryptArray, 0, toDecryptArray.Length);
        return Encoding.UTF8.GetString (resultArray);
    }

    /// <summary>
    /// Serializes t with BinaryFormatter, Base64-encodes the bytes, encrypts that text with
    /// EncryptData, and writes the result as a single line. The file format is therefore Base64 of
    /// ciphertext of Base64 of the serialized object. FileMode.Create overwrites any existing file.
    /// </summary>
    public void BinarySerialize<T>(T t, string filePath)
    {
        BinaryFormatter bf = new BinaryFormatter();
        MemoryStream ms = new MemoryStream();
        bf.Serialize(ms, t);

        string str = EncryptData(Convert.ToBase64String(ms.ToArray()));
        ms.Close();

        FileStream fs = new FileStream(filePath, FileMode.Create);
        StreamWriter sw = new StreamWriter(fs);
        sw.WriteLine(str);
        sw.Close();
        fs.Close();
    }

    /// <summary>
    /// Reverses BinarySerialize for a file on disk and reads only its first line. While PlayerPrefs
    /// "isNeedLoadBackup" is 1 and a ".tmp" copy exists, it reads that backup instead of the
    /// requested file. A missing file makes the FileStream throw.
    /// </summary>
    public T BinaryDeserialize<T>(string filePath)
    {
        FileInfo fi = new FileInfo(filePath);
        if (PlayerPrefs.GetInt("isNeedLoadBackup") == 1)
        {
            string tmpFilePath = string.Format(tmpPath, filePath);
            if (File.Exists(tmpFilePath))
            {
                filePath = tmpFilePath;
            }
        }
        fi = new FileInfo(filePath);

        FileStream fs = new FileStream(filePath, FileMode.Open);
        StreamReader sr = new StreamReader(fs);
        string str = Decrypt(sr.ReadLine());
        sr.Close();
        fs.Close();

        MemoryStream ms = new MemoryStream(Convert.FromBase64String(str));
        BinaryFormatter bf = new BinaryFormatter();
        ms.Seek(0, SeekOrigin.Begin);

        T t = (T)bf.Deserialize(ms);
        ms.Close();

        return t;
    }

    /// <summary>
    /// Same decoding as BinaryDeserialize, but for text fetched from StreamingAssets. The text
    /// keeps the line break BinarySerialize wrote; Convert.FromBase64String skips white space.
    /// </summary>
    public T BinaryDeserializeFromStreamingAssets<T>(string data)
    {
        string str = Decrypt(data);

        MemoryStream ms = new MemoryStream(Convert.FromBase64String(str));
        BinaryFormatter bf = new BinaryFormatter();
        ms.Seek(0, SeekOrigin.Begin);

        T t = (T)bf.Deserialize(ms);
        ms.Close();

        return t;
    }

    /// <summary>
    /// Converts the XML tables under DataFiles into the encrypted .bin files that LoadData reads.
    /// The relative paths resolve against the working directory, so it only works where the project
    /// folders are present. In every table the root element is "Info" and each child element is one
    /// record read from attributes.
    /// </summary>
    public void XmlToBin()
    {
        XmlDocument doc = new XmlDocument();
        // With no resolver, external DTDs and entities are not fetched while loading the XML
        // files.
        doc.XmlResolver = null;

        doc.Load("DataFiles/LocalData_KO.xml");
        XmlElement parent = doc["Info"];
        List<DataType.LocalInfo> localKoList = new List<DataType.LocalInfo>();
        // The loop casts each child to XmlElement, so a comment or text node directly under Info
        // would throw.
        foreach (XmlElement childNode in parent.ChildNodes)
        {
            DataType.LocalInfo info = new DataType.LocalInfo(childNode.GetAttribute("key"), childNode.GetAttribute("val"));
            localKoList.Add(info);
        }
        // Each output name must match the file name LoadData chooses for the same table, here
        // "lko" for Korean.
        BinarySerialize(localKoList, "Assets/StreamingAssets/lko.bin");

        doc.Load("DataFiles/LocalData_EN.xml");
        parent = doc["Info"];
        List<DataType.LocalInfo> localEnList = new List<DataType.LocalInfo>();
        foreach (XmlElement childNode in parent.ChildNodes)
        {
            DataType.LocalInfo info = new DataType.LocalInfo(childNode.GetAttribute("key"), childNode.GetAttribute("val"));
            localEnList.Add(info);
        }
        BinarySerialize(localEnList, "Assets/StreamingAssets/len.bin");

        ////////////////////

        doc.Load("DataFiles/HouseData.xml");
        parent = doc["Info"];
        List<DataType.HouseInfo> houseList = new List<DataType.HouseInfo>();
        foreach (XmlElement childNode in parent.ChildNodes)
        {
            // Cost stays a string while the other fields are parsed with Convert.ToInt32. A
            // missing attribute gives an empty string, which makes Convert.ToInt32 throw
            // FormatException.
            DataType.HouseInfo info
                = new DataType.HouseInfo(
                    Convert.ToInt32(childNode.GetAttribute("id")),
                    childNode.GetAttribute("img"),
                    childNode.GetAttribute("cost"),
                    Convert.ToInt32(childNode.GetAttribute("time")),
                    Convert.ToInt32(childNode.GetAttribute("addTime")),
                    Convert.ToInt32(childNode.GetAttribute("addPoint")),
                    Convert.ToInt32(childNode.GetAttribute("addPointPer")),
                    Convert.ToInt32(childNode.GetAttribute("m_wood")),
                    Convert.ToInt32(childNode.GetAttribute("m_bolt")),
                    Convert.ToInt32(childNode.GetAttribute("m_brick")),
                    Convert.ToInt32(childNode.GetAttribute("m_fabric")),
                    Convert.ToInt32(childNode.GetAttribute("m_metal")),
                    Convert.ToInt32(childNode.GetAttribute("m_stone")));
            houseList.Add(info);
        }
        BinarySerialize(houseList, "Assets/StreamingAssets/hd.bin");

        /////////////////////

        doc.Load("DataFiles/ItemData.xml");
        parent = doc["Info"];
        List<DataType.ItemInfo> itemList = new List<DataType.ItemInfo>();
        foreach (XmlElement childNode in parent.ChildNodes)
        {
            DataType.ItemInfo info
                = new DataType.ItemInfo(
                    Convert.ToInt32(childNode.GetAttribute("id")),
                    childNode.GetAttribute("img"),
                    childNode.GetAttribute("cost"),
                    Convert.ToInt32(childNode.GetAttribute("time")),
                    Convert.ToInt32(childNode.GetAttribute("m_wood")),
                    Convert.ToInt32(childNode.GetAttribute("m_bolt")),
                    Convert.ToInt32(childNode.GetAttribute("m_brick")),
                    Convert.ToInt32(childNode.GetAttribute("m_fabric")),
                    Convert.ToInt32(childNode.GetAttribute("m_metal")),
                    Convert.ToInt32(childNode.GetAttribute("m_stone")));
            itemList.Add(info);
        }
        BinarySerialize(itemList, "Assets/StreamingAssets/id.bin");

        ///////////////////

        doc.Load("DataFiles/GinsengData.xml");
        parent = doc["Info"];
        List<DataType.GinsengInfo> ginsengList = new List<DataType.GinsengInfo>();
        foreach (XmlElement childNode in parent.ChildNodes)
        {
            // Eleven numeric fields and one string field per ginseng record. SetGinsengData later
            // uses the id range to sort records and the house value to count ginseng per house.
            DataType.GinsengInfo info
                = new DataType.GinsengInfo(
                    Convert.ToInt32(childNode.GetAttribute("id")),
                    Convert.ToInt32(childNode.GetAttribute("year")),
                    Convert.ToInt32(childNode.GetAttribute("year2")),
                    Convert.ToInt32(childNode.GetAttribute("a1")),
                    Convert.ToInt32(childNode.GetAttribute("a2")),
                    Convert.ToInt32(childNode.GetAttribute("a3")),
                    Convert.ToInt32(childNode.GetAttribute("a4")),
                    Convert.ToInt32(childNode.GetAttribute("a5")),
                    Convert.ToInt32(childNode.GetAttribute("h")),
                    Convert.ToInt32(childNode.GetAttribute("i")),
                    Convert.ToInt32(childNode.GetAttribute("oy")),
                    childNode.GetAttribute("or"));
            ginsengList.Add(info);
        }
        BinarySerialize(ginsengList, "Assets/StreamingAssets/gd.bin");

        ////////////////////

        doc.Load("DataFiles/LimitTimeData.xml");
        parent = doc["Info"];
        List<DataType.UpgradeInfo> limitTimeList = new List<DataType.UpgradeInfo>();
        foreach (XmlElement childNode in parent.ChildNodes)
        {
            // Limit-time, chance-rate and bonus-nutrition tables share the same four-field
            // UpgradeInfo layout.
            DataType.UpgradeInfo info = new DataType.UpgradeInfo(Convert.ToInt32(childNode.GetAttribute("id")), childNode.GetAttribute("cost"), Convert.ToInt32(childNode.GetAttribute("val")), Convert.ToInt32(childNode.GetAttribute("val2")));
            limitTimeList.Add(info);
        }
        BinarySerialize(limitTimeList, "Assets/StreamingAssets/ltd.bin");
        ////////////////////

        doc.Load("DataFiles/ChanceRateData.xml");
        parent = doc["Info"];
        List<DataType.UpgradeInfo> chanceRateList = new List<DataType.UpgradeInfo>();
        foreach (XmlElement childNode in parent.ChildNodes)
        {
            DataType.UpgradeInfo info = new DataType.UpgradeInfo(Convert.ToInt32(childNode.GetAttribute("id")), childNode.GetAttribute("cost"), Convert.ToInt32(childNode.GetAttribute("val")), Convert.ToInt32(childNode.GetAttribute("val2")));
            chanceRateList.Add(info);
        }
        BinarySerialize(chanceRateList, "Assets/StreamingAssets/crd.bin");

        /////////////////////////

        doc.Load("DataFiles/BonusNutritionData.xml");
        parent = doc["Info"];
        List<DataType.UpgradeInfo> bonusNutritionList = new List<DataType.UpgradeInfo>();
        foreach (XmlElement childNode in parent.ChildNodes)
        {
            DataType.UpgradeInfo info = new DataType.UpgradeInfo(Convert.ToInt32(childNode.GetAttribute("id")), childNode.GetAttribute("cost"), Convert.ToInt32(childNode.GetAttribute("val")), Convert.ToInt32(childNode.GetAttribute("val2")));
            bonusNutritionList.Add(info);
        }
        BinarySerialize(bonusNutritionList, "Assets/StreamingAssets/bnd.bin");

        ////////////////////////

        doc.Load("DataFiles/PetData.xml");
        parent = doc["Info"];
        List<DataType.PetInfo> petList = new List<DataType.PetInfo>();
        foreach (XmlElement childNode in parent.ChildNodes)
        {
            // Pet name is read as a string. The quest notices later build localization keys from
            // it as "pet_" plus the name.
            DataType.PetInfo info
                = new DataType.PetInfo(
                    Convert.ToInt32(childNode.GetAttribute("id")),
                    childNode.GetAttribute("name"),
                    childNode.GetAttribute("cost"),
                    Convert.ToInt32(childNode.GetAttribute("type")),
                    Convert.ToInt32(childNode.GetAttribute("turn")),
                    Convert.ToInt32(childNode.GetAttribute("wturn")),
                    Convert.ToInt32(childNode.GetAttribute("feed")),
                    Convert.ToInt32(childNode.GetAttribute("maxLv")),
                    Convert.ToInt32(childNode.GetAttribute("dv")),
                    Convert.ToInt32(childNode.GetAttribute("lp")),
                    Convert.ToInt32(childNode.GetAttribute("v1")),
                    Convert.ToInt32(childNode.GetAttribute("v2")),
                    Convert.ToInt32(childNode.GetAttribute("fp")),
                    Convert.ToInt32(childNode.GetAttribute("wp")));
            petList.Add(info);
        }
        BinarySerialize(petList, "Assets/StreamingAssets/pd.bin");

        //////////////////////

        doc.Load("DataFiles/StoreData.xml");
        parent = doc["Info"];
        List<DataType.StoreInfo> storeList = new List<DataType.StoreInfo>();
        foreach (XmlElement childNode in parent.ChildNodes)
        {
            // Store records keep price and count as strings and the other fields as integers.
            DataType.StoreInfo info = new DataType.StoreInfo(Convert.ToInt32(childNode.GetAttribute("id")), childNode.GetAttribute("img"), Convert.ToInt32(childNode.GetAttribute("pay")), childNode.GetAttribute("price"), Convert.ToInt32(childNode.GetAttribute("goods")), childNode.GetAttribute("count"));
            storeList.Add(info);
        }
        BinarySerialize(storeList, "Assets/StreamingAssets/sd.bin");

        ///////////////////////

        doc.Load("DataFiles/QuestData_1.xml");
        parent = doc["Info"];
        List<DataType.QuestData> questList1 = new List<DataType.QuestData>();
        foreach (XmlElement childNode in parent.ChildNodes)
        {
            // Every quest line file has the same six attributes. The step id must run from 1
            // upward, because SetQuestData looks up step + 1.
            DataType.QuestData info = new DataType.QuestData(Convert.ToInt32(childNode.GetAttribute("id")), Convert.ToInt32(childNode.GetAttribute("val")), childNode.GetAttribute("aim"), Convert.ToInt32(childNode.GetAttribute("type")), childNode.GetAttribute("reward"), Convert.ToInt32(childNode.GetAttribute("rewardType")));
            questList1.Add(info);
        }
        BinarySerialize(questList1, "Assets/StreamingAssets/qd1.bin");

        doc.Load("DataFiles/QuestData_2.xml");
        parent = doc["Info"];
        List<DataType.QuestData> questList2 = new List<DataType.QuestData>();
        foreach (XmlElement childNode in parent.ChildNodes)
        {
            DataType.QuestData info = new DataType.QuestData(Convert.ToInt32(childNode.GetAttribute("id")), Convert.ToInt32(childNode.GetAttribute("val")), childNode.GetAttribute("aim"), Convert.ToInt32(childNode.GetAttribute("type")), childNode.GetAttribute("reward"), Convert.ToInt32(childNode.GetAttribute("rewardType")));
            questList2.Add(info);
        }
        BinarySerialize(questList2, "Assets/StreamingAssets/qd2.bin");

        doc.Load("DataFiles/QuestData_3.xml");
        parent = doc["Info"];
        List<DataType.QuestData> questList3 = new List<DataType.QuestData>();
        foreach (XmlElement childNode in parent.ChildNodes)
        {
            DataType.QuestData info = new DataType.QuestData(Convert.ToInt32(childNode.GetAttribute("id")), Convert.ToInt32(childNode.GetAttribute("val")), childNode.GetAttribute("aim"), Convert.ToInt32(childNode.GetAttribute("type")), childNode.GetAttribute("reward"), Convert.ToInt32(childNode.GetAttribute("rewardType")));
            questList3.Add(info);
        }
        BinarySerialize(questList3, "Assets/StreamingAssets/qd3.bin");

        doc.Load("DataFiles/QuestData_4.xml");
        parent = doc["Info"];
        List<DataType.QuestData> questList4 = new List<DataType.QuestData>();
        foreach (XmlElement childNode in parent.ChildNodes)
        {
            DataType.QuestData info = new DataType.QuestData(Convert.ToInt32(childNode.GetAttribute("id")), Convert.ToInt32(childNode.GetAttribute("val")), childNode.GetAttribute("aim"), Convert.ToInt32(childNode.GetAttribute("type")), childNode.GetAttribute("reward"), Convert.ToInt32(childNode.GetAttribute("rewardType")));
            questList4.Add(info);
        }
        BinarySerialize(questList4, "Assets/StreamingAssets/qd4.bin");

        doc.Load("DataFiles/QuestData_5.xml");
        parent = doc["Info"];
        List<DataType.QuestData> questList5 = new List<DataType.QuestData>();
        foreach (XmlElement childNode in parent.ChildNodes)
        {
            DataType.QuestData info = new DataType.QuestData(Convert.ToInt32(childNode.GetAttribute("id")), Convert.ToInt32(childNode.GetAttribute("val")), childNode.GetAttribute("aim"), Convert.ToInt32(childNode.GetAttribute("type")), childNode.GetAttribute("reward"), Convert.ToInt32(childNode.GetAttribute("rewardType")));
            questList5.Add(info);
        }
        BinarySerialize(questList5, "Assets/StreamingAssets/qd5.bin");

        doc.Load("DataFiles/QuestData_6.xml");
        parent = doc["Info"];
        List<DataType.QuestData> questList6 = new List<DataType.QuestData>();
        foreach (XmlElement childNode in parent.ChildNodes)
        {
            DataType.QuestData info = new DataType.QuestData(Convert.ToInt32(childNode.GetAttribute("id")), Convert.ToInt32(childNode.GetAttribute("val")), childNode.GetAttribute("aim"), Convert.ToInt32(childNode.GetAttribute("type")), childNode.GetAttribute("reward"), Convert.ToInt32(childNode.GetAttribute("rewardType")));
            questList6.Add(info);
        }
        BinarySerialize(questList6, "Assets/StreamingAssets/qd6.bin");

        doc.Load("DataFiles/QuestData_7.xml");
        parent = doc["Info"];
        List<DataType.QuestData> questList7 = new List<DataType.QuestData>();
        foreach (XmlElement childNode in parent.ChildNodes)
        {
            DataType.QuestData info = new DataType.QuestData(Convert.ToInt32(childNode.GetAttribute("id")), Convert.ToInt32(childNode.GetAttribute("val")), childNode.GetAttribute("aim"), Convert.ToInt32(childNode.GetAttribute("type")), childNode.GetAttribute("reward"), Convert.ToInt32(childNode.GetAttribute("rewardType")));
            questList7.Add(info);
        }
        BinarySerialize(questList7, "Assets/StreamingAssets/qd7.bin");

        doc.Load("DataFiles/QuestData_8.xml");
        parent = doc["Info"];
        List<DataType.QuestData> questList8 = new List<DataType.QuestData>();
        foreach (XmlElement childNode in parent.ChildNodes)
        {
            DataType.QuestData info = new DataType.QuestData(Convert.ToInt32(childNode.GetAttribute("id")), Convert.ToInt32(childNode.GetAttribute("val")), childNode.GetAttribute("aim"), Convert.ToInt32(childNode.GetAttribute("type")), childNode.GetAttribute("reward"), Convert.ToInt32(childNode.GetAttribute("rewardType")));
            questList8.Add(info);
        }
        BinarySerialize(questList8, "Assets/StreamingAssets/qd8.bin");
    }

    /// <summary>
    /// One link of the load chain. It picks the file for type, fetches it through WWW, which can
    /// read StreamingAssets on platforms where that folder is not a plain directory, and decodes
    /// it. It then starts the coroutine for the next type. A fetch error ends the chain, which
    /// leaves LoadTimer to reload the scene.
    /// </summary>
    IEnumerator LoadData(DATA_TYPE type)
    {
        string fileName = string.Empty;
        switch (type)
        {
            case DATA_TYPE.LOCALIZE:

                // Any system language other than Korean loads the English table.
                if (Application.systemLanguage == SystemLanguage.Korean)
                {
                    fileName = "lko";
                    isEnglish = false;
                }
                else
                {
                    fileName = "len";
                    isEnglish = true;
                }
                break;
            case DATA_TYPE.HOUSE:
                fileName = "hd";
                break;
            case DATA_TYPE.ITEM:
                fileName = "id";
                break;
            case DATA_TYPE.GINSENG:
                fileName = "gd";
                break;
            case DATA_TYPE.LIMIT_TIME:
                fileName = "ltd";
                break;
            case DATA_TYPE.CHANCE_RATE:
                fileName = "crd";
                break;
            case DATA_TYPE.BONUS_NUTRITION:
                fileName = "bnd";
                break;
            case DATA_TYPE.PET:
                fileName = "pd";
                break;
            case DATA_TYPE.STORE:
                fileName = "sd";
                break;
            case DATA_TYPE.QUEST_DATA_1:
                fileName = "qd1";
                break;
            case DATA_TYPE.QUEST_DATA_2:
                fileName = "qd2";
                break;
            case DATA_TYPE.QUEST_DATA_3:
                fileName = "qd3";
                break;
            case DATA_TYPE.QUEST_DATA_4:
                fileName = "qd4";
                break;
            case DATA_TYPE.QUEST_DATA_5:
                fileName = "qd5";
                break;
            case DATA_TYPE.QUEST_DATA_6:
                fileName = "qd6";
                break;
            case DATA_TYPE.QUEST_DATA_7:
                fileName = "qd7";
                break;
            case DATA_TYPE.QUEST_DATA_8:
                fileName = "qd8";
                break;
        }
        // Builds "<streamingAssetsPath>/<fileName>.bin" in the shared builder.
        sb.Length = 0;
        sb.Append(Application.streamingAssetsPath);
        sb.Append("/");
        sb.Append(fileName);
        sb.Append(".bin");
        WWW www = new WWW(sb.ToString());
        yield return www;
        // On error, nothing is stored and no further link starts.
        if (string.IsNullOrEmpty(www.error))
        {
            switch (type)
            {
                case DATA_TYPE.LOCALIZE:
                    // Dictionary.Add in SetLocalText throws on a duplicate key, which would end
                    // this coroutine and the rest of the chain.
                    List<DataType.LocalInfo> localList = BinaryDeserializeFromStreamingAssets<List<DataType.LocalInfo>>(www.text);
                    for (int i = 0; i < localList.Count; i++)
                    {
                        DataType.LocalInfo info = localList[i];
                        SetLocalText(info);
                    }
                    // Houses load before ginseng because SetGinsengData increments the gCnt of
                    // houses that must already be in _houseData.
                    StartCoroutine(LoadData(DATA_TYPE.HOUSE));
                    break;
                case DATA_TYPE.HOUSE:
                    List<DataType.HouseInfo> houseList = BinaryDeserializeFromStreamingAssets<List<DataType.HouseInfo>>(www.text);
                    for (int i = 0; i < houseList.Count; i++)
                    {
                        DataType.HouseInfo info = houseList[i];
                        SetHouseData(info);
                    }
                    /////////////
                    StartCoroutine(LoadData(DATA_TYPE.ITEM));
                    break;
                case DATA_TYPE.ITEM:
                    List<DataType.ItemInfo> itemList = BinaryDeserializeFromStreamingAssets<List<DataType.ItemInfo>>(www.text);
                    for (int i = 0; i < itemList.Count; i++)
                    {
                        DataType.ItemInfo info = itemList[i];
                        SetItemData(info);
                    }
                    ////////////
                    StartCoroutine(LoadData(DATA_TYPE.GINSENG));
                    break;
                case DATA_TYPE.GINSENG:
                    List<DataType.GinsengInfo> ginsengList = BinaryDeserializeFromStreamingAssets<List<DataType.GinsengInfo>>(www.text);
                    for (int i = 0; i < ginsengList.Count; i++)
                    {
                        DataType.GinsengInfo info = ginsengList[i];
                        SetGinsengData(info);
                    }
                    ///////////
                    StartCoroutine(LoadData(DATA_TYPE.LIMIT_TIME));
                    break;
                case DATA_TYPE.LIMIT_TIME:
                    List<DataType.UpgradeInfo> limitTimeList = BinaryDeserializeFromStreamingAssets<List<DataType.UpgradeInfo>>(www.text);
                    for (int i = 0; i < limitTimeList.Count; i++)
                    {
                        _upgrade_ltd.Add(limitTimeList[i]);
                    }
                    /////////////
                    StartCoroutine(LoadData(DATA_TYPE.CHANCE_RATE));
                    break;
                case DATA_TYPE.CHANCE_RATE:
                    List<DataType.UpgradeInfo> chanceRateList = BinaryDeserializeFromStreamingAssets<List<DataType.UpgradeInfo>>(www.text);
                    for (int i = 0; i < chanceRateList.Count; i++)
                    {
                        _upgrade_crd.Add(chanceRateList[i]);
                    }
                    /////////////
                    StartCoroutine(LoadData(DATA_TYPE.BONUS_NUTRITION));
                    break;
                case DATA_TYPE.BONUS_NUTRITION:
                    List<DataType.UpgradeInfo> bonusNutritionList = BinaryDeserializeFromStreamingAssets<List<DataType.UpgradeInfo>>(www.text);
                    for (int i = 0; i < bonusNutritionList.Count; i++)
                    {
                        _upgrade_bnd.Add(bonusNutritionList[i]);
                    }
                    ////////////
                    StartCoroutine(LoadData(DATA_TYPE.PET));
                    break;
                case DATA_TYPE.PET:
                    List<DataType.PetInfo> petList = BinaryDeserializeFromStreamingAssets<List<DataType.PetInfo>>(www.text);
                    for (int i = 0; i < petList.Count; i++)
                    {
                        _petData.Add(petList[i]);
                    }
                    ///////////
                    StartCoroutine(LoadData(DATA_TYPE.STORE));
                    break;
                case DATA_TYPE.STORE:
                    List<DataType.StoreInfo> storeList = BinaryDeserializeFromStreamingAssets<List<DataType.StoreInfo>>(www.text);
                    for (int i = 0; i < storeList.Count; i++)
                    {
                        _storeData.Add(storeList[i]);
                    }
                    /////////////
                    StartCoroutine(LoadData(DATA_TYPE.QUEST_DATA_1));
                    break;
                case DATA_TYPE.QUEST_DATA_1:

                    _questData.Add(new DataType.QuestInfo(1, 0, DataType.QUEST_TYPE.GROW, DataType.QUEST_REWARD_TYPE.MONEY, new DataType.SInt(0), new DataType.IVal(0), new DataType.IVal(0))); //0

                    List<DataType.QuestData> questList1 = BinaryDeserializeFromStreamingAssets<List<DataType.QuestData>>(www.text);
                    for (int i = 0; i < questList1.Count; i++)
                    {
                        _questData_1.Add(questList1[i]);
                    }
                    ///////////
                    StartCoroutine(LoadData(DATA_TYPE.QUEST_DATA_2));
                    break;
                case DATA_TYPE.QUEST_DATA_2:
                    _questData.Add(new DataType.QuestInfo(2, 0, DataType.QUEST_TYPE.GROW, DataType.QUEST_REWARD_TYPE.MONEY, new DataType.SInt(0), new DataType.IVal(0), new DataType.IVal(0))); //1
                    List<DataType.QuestData> questList2 = BinaryDeserializeFromStreamingAssets<List<DataType.QuestData>>(www.text);
                    for (int i = 0; i < questList2.Count; i++)
                    {
                        _questData_2.Add(questList2[i]);
                    }
                    ////////////
                    StartCoroutine(LoadData(DATA_TYPE.QUEST_DATA_3));
                    break;
                case DATA_TYPE.QUEST_DATA_3:
                    _questData.Add(new DataType.QuestInfo(3, 0, DataType.QUEST_TYPE.GROW, DataType.QUEST_REWARD_TYPE.MONEY, new DataType.SInt(0), new DataType.IVal(0), new DataType.IVal(0))); //2
                    List<DataType.QuestData> questList3 = BinaryDeserializeFromStreamingAssets<List<DataType.QuestData>>(www.text);
                    for (int i = 0; i < questList3.Count; i++)
                    {
                        _questData_3.Add(questList3[i]);
                    }
                    ////////////
                    StartCoroutine(LoadData(DATA_TYPE.QUEST_DATA_4));
                    break;
                case DATA_TYPE.QUEST_DATA_4:
                    _questData.Add(new DataType.QuestInfo(4, 0, DataType.QUEST_TYPE.GROW, DataType.QUEST_REWARD_TYPE.MONEY, new DataType.SInt(0), new DataType.IVal(0), new DataType.IVal(0))); //3
                    List<DataType.QuestData> questList4 = BinaryDeserializeFromStreamingAssets<List<DataType.QuestData>>(www.text);
                    for (int i = 0; i < questList4.Count; i++)
                    {
                        _questData_4.Add(questList4[i]);
                    }
                    ///////////
                    StartCoroutine(LoadData(DATA_TYPE.QUEST_DATA_5));
                    break;
                case DATA_TYPE.QUEST_DATA_5:
                    _questData.Add(new DataType.QuestInfo(5, 0, DataType.QUEST_TYPE.GROW, DataType.QUEST_REWARD_TYPE.MONEY, new DataType.SInt(0), new DataType.IVal(0), new DataType.IVal(0))); //4
                    List<DataType.QuestData> questList5 = BinaryDeserializeFromStreamingAssets<List<DataType.QuestData>>(www.text);
                    for (int i = 0; i < questList5.Count; i++)
                    {
                        _questData_5.Add(questList5[i]);
                    }
                    ////////////
                    StartCoroutine(LoadData(DATA_TYPE.QUEST_DATA_6));
                    break;
                case DATA_TYPE.QUEST_DATA_6:
                    _questData.Add(new DataType.QuestInfo(6, 0, DataType.QUEST_TYPE.GROW, DataType.QUEST_REWARD_TYPE.MONEY, new DataType.SInt(0), new DataType.IVal(0), new DataType.IVal(0))); //5
                    List<DataType.QuestData> questList6 = BinaryDeserializeFromStreamingAssets<List<DataType.QuestData>>(www.text);
                    for (int i = 0; i < questList6.Count; i++)
                    {
                        _questData_6.Add(questList6[i]);
                    }
                    ///////////
                    StartCoroutine(LoadData(DATA_TYPE.QUEST_DATA_7));
                    break;
                case DATA_TYPE.QUEST_DATA_7:
                    _questData.Add(new DataType.QuestInfo(7, 0, DataType.QUEST_TYPE.GROW, DataType.QUEST_REWARD_TYPE.MONEY, new DataType.SInt(0), new DataType.IVal(0), new DataType.IVal(0))); //6
                    List<DataType.QuestData> questList7 = BinaryDeserializeFromStreamingAssets<List<DataType.QuestData>>(www.text);
                    for (int i = 0; i < questList7.Count; i++)
                    {
                        _questData_7.Add(questList7[i]);
                    }
                    ////////////
                    StartCoroutine(LoadData(DATA_TYPE.QUEST_DATA_8));
                    break;
                case DATA_TYPE.QUEST_DATA_8:
                    _questData.Add(new DataType.QuestInfo(8, 0, DataType.QUEST_TYPE.GROW, DataType.QUEST_REWARD_TYPE.MONEY, new DataType.SInt(0), new DataType.IVal(0), new DataType.IVal(0))); //7
                    List<DataType.QuestData> questList8 = BinaryDeserializeFromStreamingAssets<List<DataType.QuestData>>(www.text);
                    for (int i = 0; i < questList8.Count; i++)
                    {
                        _questData_8.Add(questList8[i]);
                    }
                    //////////
                    LoadUserData();
                    break;
            }

        }
    }

    /// <summary>
    /// Safety timer started by ShowTitle. If the whole chain and save load have not finished 12
    /// seconds later, it sets "isNeedLoadBackup" and reloads the current scene, so the next
    /// BinaryDeserialize reads the ".tmp" backup. LoadUserData clears the flag after a successful
    /// load.
    /// </summary>
    IEnumerator LoadTimer()
    {
        yield return new WaitForSeconds(12f);
        if (isLoadDone == false)
        {
            PlayerPrefs.SetInt("isNeedLoadBackup", 1);
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        }
    }

    /// <summary>
    /// Runs for the lifetime of the object and writes the save at most every 0.5 seconds, only when
    /// SaveUserData has requested it.
    /// </summary>
    IEnumerator SaveTimer()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.5f);
            if (isNeedSave)
            {
                SaveUserDataNow();
            }
        }
    }

    /// <summary>
    /// Every 300 seconds, copies udf.bin to its ".tmp" backup, but only at 5% battery or more.
    /// Unity reports -1 when battery level is unavailable, so no backup is made there. The builder
    /// is local so it does not clash with the shared sb.
    /// </summary>
    IEnumerator BackupData()
    {
        StringBuilder sbd = new StringBuilder();
        while (true)
        {
            yield return new WaitForSeconds(300);
            float bLevel = SystemInfo.batteryLevel;
            if (bLevel >= 0.05f)
            {
                CopyToTmp("/udf.bin", sbd);
            }
        }
    }

    /// <summary>
    /// path must start with a separator, as "/udf.bin" does, because it is appended directly to
    /// persistentDataPath. An existing backup is overwritten. Nothing happens if the source file is
    /// absent.
    /// </summary>
    void CopyToTmp(string path, StringBuilder sbd)
    {
        sbd.Length = 0;
        sbd.Append(Application.persistentDataPath);
        sbd.Append(path);
        if (File.Exists(sbd.ToString()))
        {
            string tmpFilePath = string.Format(tmpPath, sbd.ToString());
            File.Copy(sbd.ToString(), tmpFilePath, true);
        }
    }

    /// <summary>
    /// Loads the current step of each quest line into its QuestInfo; number 0 refreshes every line
    /// and any other number only that line. The record looked up is the one whose id is the saved
    /// step plus one, so step 2 selects the record with id 3.
    /// </summary>
    private void SetQuestData(int number)
    {
        for (int i = 0; i < _questData.Count; i++)
        {
            DataType.QuestInfo info = _questData[i];

            if (number != 0 && info.number != number)
                continue;

            int step = user.GetQuestStep(info.number).Get();

            DataType.QuestData qData = null;
            switch (info.number)
            {
                case 1:
                    qData = _questData_1.Find(x => x.id == step + 1);
                    break;
                case 2:
                    qData = _questData_2.Find(x => x.id == step + 1);
                    break;
                case 3:
                    qData = _questData_3.Find(x => x.id == step + 1);
                    break;
                case 4:
                    qData = _questData_4.Find(x => x.id == step + 1);
                    break;
                case 5:
                    qData = _questData_5.Find(x => x.id == step + 1);
                    break;
                case 6:
                    qData = _questData_6.Find(x => x.id == step + 1);
                    break;
                case 7:
                    qData = _questData_7.Find(x => x.id == step + 1);
                    break;
                case 8:
                    qData = _questData_8.Find(x => x.id == step + 1);
                    break;
            }

            // Copies the step's target, type and reward into the shared entry, which is what
            // CheckQuestComplete and RecvQuestReward read.
            if (qData != null)
            {
                info.id = qData.id;
                info.val.Set(qData.val.Get());
                info.currentAim.Set(qData.aim);
                info.type = qData.type;
                info.currentReward.Set(qData.reward);
                info.rewardType = qData.rewardType;
            }
            else
            {
                // No record means the line has no further step. Id 0 makes CheckQuestComplete skip
                // the line, while type and rewardType keep their previous values.
                info.id = 0;
                info.val.Set(0);
                info.currentAim.Set(0);
                info.currentReward.Set(0);
            }
        }
    }

    /// <summary>
    /// Resolves the save in order: udf.bin if present; otherwise ud.bin, whose UserInfo entries are
    /// converted by InitUserData into a new udf.bin; otherwise a fresh save. It then always reads
    /// udf.bin, sets up quests and the background loops, and leaves the title scene.
    /// </summary>
    private void LoadUserData()
    {
        // Missing keys read as 0, which is the value a new player starts with.
        playTime = PlayerPrefs.GetInt("playTime");
        playYear = PlayerPrefs.GetInt("playYear");

        sb.Length = 0;
        sb.Append(Application.persistentDataPath);
        sb.Append("/udf.bin");
        if (File.Exists(sb.ToString()) == false)
        {
            sb.Length = 0;
            sb.Append(Application.persistentDataPath);
            sb.Append("/ud.bin");
            if (File.Exists(sb.ToString()) == false)//디비없음
            {
                // No save of either kind exists, so a new profile is written.
                InitUserData();
            }
            else
            {
                List<DataType.UserInfo> userInfoList = BinaryDeserialize<List<DataType.UserInfo>>(sb.ToString());

                for (int i = 0; i < userInfoList.Count; i++)
                {
                    DataType.UserInfo info = userInfoList[i];
                    // Each entry rewrites udf.bin with a single user, so with several entries only
                    // the last one remains.
                    InitUserData(info);
                }
            }
        }


        // Rebuilt because InitUserData reused the shared builder.
        sb.Length = 0;
        sb.Append(Application.persistentDataPath);
        sb.Append("/udf.bin");
        List<DataType.UserData> userDataList = BinaryDeserialize<List<DataType.UserData>>(sb.ToString());

        // user ends up as the last entry in the list. An empty list leaves it null, and
        // SetQuestData would then fail.
        for (int i = 0; i < userDataList.Count; i++)
        {
            DataType.UserData info = userDataList[i];
            user = info;
        }
        // Needs user to be set, since quest steps come from the save.
        SetQuestData(0);
        StartCoroutine(BackupData());

        isLoadDone = true;
        // Cleared only after a full successful load, so a stalled load keeps the backup path
        // active for the reload.
        PlayerPrefs.SetInt("isNeedLoadBackup", 0);

        StartCoroutine(SaveTimer());
        ShowStartButton();
        PlatformMgr.instance.SignIn();
    }

    /// <summary>
    /// With no data it resets playTime and playYear and clears every PlayerPrefs key before
    /// creating a default user. Otherwise it builds the user from the older UserInfo. Either way it
    /// writes a one-element list to udf.bin.
    /// </summary>
    private void InitUserData(DataType.UserInfo data = null)
    {
        if (data == null)
        {
            playTime = 0;
            playYear = 0;
            PlayerPrefs.DeleteAll();
        }
        // Default profiles are created with argument 0, and converted ones from the old record.
        DataType.UserData info = data == null ? new DataType.UserData(0) : new DataType.UserData(data);

        info.InitHouseList();

        List<DataType.UserData> dataList = new List<DataType.UserData>();
        dataList.Add(info);

        sb.Length = 0;
        sb.Append(Application.persistentDataPath);
        sb.Append("/udf.bin");
        BinarySerialize(dataList, sb.ToString());
    }

    /// <summary>
    /// Only marks the save as needed; SaveTimer performs the write within half a second.
    /// </summary>
    public void SaveUserData()
    {
        isNeedSave = true;
    }

    /// <summary>
    /// Writes user to udf.bin immediately as a one-element list, the same shape LoadUserData
    /// expects, then stores playTime and playYear in PlayerPrefs. The flag is cleared first so the
    /// timer does not write again right away.
    /// </summary>
    public void SaveUserDataNow()
    {
        isNeedSave = false;
        List<DataType.UserData> dataList = new List<DataType.UserData>();
        dataList.Add(user);

        sb.Length = 0;
        sb.Append(Application.persistentDataPath);
        sb.Append("/udf.bin");
        BinarySerialize(dataList, sb.ToString());

        PlayerPrefs.SetInt("playTime", playTime);
        PlayerPrefs.SetInt("playYear", playYear);

        PlayerPrefs.Save();
    }

    /// <summary>
    /// Runs in two phases. It first adds to the counter stored in user for this quest type, then
    /// checks every active quest of that type against its target. For the pet and material types, v
    /// must be non-null because it becomes part of the counter key.
    /// </summary>
    public void CheckQuestComplete(DataType.QUEST_TYPE type, DataType.IVal v = null)
    {

        // A revival is also counted in the one-game counters before the quest counters are
        // updated.
        if (type == DataType.QUEST_TYPE.REVIVE_PET)
        {
            user.Add1GameCount(DataType.ONEGAME_COUNT_TYPE.REVIVAL);
        }

        switch (type)
        {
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
                // Total counters use the key "<type>_val", for example "HINT_val", and v is added
                // to the stored amount.
                sb.Length = 0;
                sb.Append(type.ToString());
                sb.Append("_val");
                DataType.IVal compareVal = user.GetIVal(sb.ToString());
                compareVal.Add(v);
                user.SetIVal(sb.ToString(), compareVal);
                break;
			case DataType.QUEST_TYPE.FEED_NORMAL:
			case DataType.QUEST_TYPE.FEED_SUPER:
			case DataType.QUEST_TYPE.KILL_PET:
			case DataType.QUEST_TYPE.REVIVE_PET:
			case DataType.QUEST_TYPE.COMPOSE:
			case DataType.QUEST_TYPE.PET_UPGRADE:
                // Per-target counters use "<type>_<v>_val", for example "FEED_NORMAL_3_val" when v
                // is 3, and each call adds exactly 1.
                sb.Length = 0;
				sb.Append (type.ToString ());
				sb.Append ("_");
				sb.Append (v.ToString ());
				sb.Append ("_val");
				DataType.IVal compareVal2 = user.GetIVal (sb.ToString ());
				compareVal2.Add (1);
				user.SetIVal (sb.ToString (), compareVal2);
				break;
		}

		bool isNoticeQuest = false;

		bool isComplete = false;
        int compare = 0;

        // Only lines whose current step has this quest type are checked.
        List<DataType.QuestInfo> questList = _questData.FindAll(x => x.type == type);
        if (questList != null)
        {
            for (int i = 0; i < questList.Count; i++)
            {
                DataType.QuestInfo info = questList[i];
                isComplete = false;

                // Id 0 marks a line with no remaining step.
                if (info.id == 0)
                    continue;

                switch (type)
                {
                    // Complete when the target is not bigger than the grow count for the ginseng
                    // in val, so a target of 5 with a count of 5 completes. compare keeps the
                    // count for the notice text.
                    case DataType.QUEST_TYPE.GROW:
                        compare = instance.user.GetGrowCount(info.val.Get()).Get();
                        isComplete = !info.currentAim.BiggerThan(new DataType.IVal(compare));
                        break;
                    case DataType.QUEST_TYPE.HOUSE_BUY:
                        // Ownership quests complete once the house or pet in val is owned, with no
                        // counter involved.
                        if (user.IsHaveHouse(info.val.Get()))
                        {
                            isComplete = true;
                        }
                        break;
                    case DataType.QUEST_TYPE.PET_BUY:
                        if (user.IsHavePet(info.val.Get()))
                        {
                            isComplete = true;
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
                        sb.Length = 0;
                        sb.Append(type.ToString());
                        sb.Append("_val");
                        DataType.IVal compareVal = user.GetIVal(sb.ToString());
                        // Complete once the stored total reaches the step's target.
                        isComplete = !info.currentAim.BiggerThan(compareVal);

                        // The harvest-count thresholds send events: 1, 3, 5 and 10 send both the
                        // first-time and retention events, the listed values from 15 to 90 send
                        // retention only, and 100 sends the "over" name. This runs for each
                        // matching quest.
                        if (type == DataType.QUEST_TYPE.TRY_COUNT)
                        {
                            compare = Convert.ToInt32(compareVal.ToNumberString());
                            if (compare == 1 || compare == 3 || compare == 5 || compare == 10)
                            {
                                sb.Length = 0;
                                sb.Append("achieve_harvest no. ");
                                sb.Append(compare.ToString());
                                AdbrixMgr.instance.Adbrix_firstTimeExperience(sb.ToString());
                                AdbrixMgr.instance.Adbrix_retention(sb.ToString());
                            }
                            else if (compare == 15 || compare == 20 || compare == 25 || compare == 30 || compare == 35 || compare == 40 ||
                                     compare == 45 || compare == 50 || compare == 60 || compare == 70 || compare == 80 || compare == 90)
                            {
                                sb.Length = 0;
                                sb.Append("achieve_harvest no. ");
                                sb.Append(compare.ToString());
                                AdbrixMgr.instance.Adbrix_retention(sb.ToString());
                            }
                            else if (compare == 100)
                            {
                                sb.Length = 0;
                                sb.Append("achieve_harvest no. ");
                                sb.Append(compare.ToString());
                                sb.Append("over");
                                AdbrixMgr.instance.Adbrix_retention(sb.ToString());
                            }
                        }
                        break;
                    case DataType.QUEST_TYPE.FEED_NORMAL:
                    case DataType.QUEST_TYPE.FEED_SUPER:
                    case DataType.QUEST_TYPE.KILL_PET:
                    case DataType.QUEST_TYPE.REVIVE_PET:
                    case DataType.QUEST_TYPE.COMPOSE:
                    case DataType.QUEST_TYPE.PET_UPGRADE:
                        sb.Length = 0;
                        sb.Append(type.ToString());
                        sb.Append("_");
                        sb.Append(v.ToString());
                        sb.Append("_val");
                        DataType.IVal compareVal2 = user.GetIVal(sb.ToString());
                        compare = Convert.ToInt32(compareVal2.ToNumberString());
                        // Only the quest whose val equals v's number can complete. A feed quest
                        // for target 3 ignores a feed on target 4 even though that counter was
                        // also increased.
                        if (info.val.Get() == Convert.ToInt32(v.ToNumberString()))
                        {
                            isComplete = !info.currentAim.BiggerThan(compareVal2);
                        }
                        break;
                    case DataType.QUEST_TYPE.MADE_COMBO_COUNT:
                        compare = instance.user.GetMadeComboCount(info.val.Get()).Get();
                        isComplete = !info.currentAim.BiggerThan(new DataType.IVal(compare));
                        break;
                    case DataType.QUEST_TYPE.OBTAIN_ATTR:
                        List<DataType.SInt> attrList = instance.user.GetHighAttr();
                        // val is one-based, so val 1 reads the first entry of the high attribute
                        // list.
                        isComplete = !info.currentAim.BiggerThan(new DataType.IVal(attrList[info.val.Get() - 1].Get()));
                        break;
                }

                // The notice badge is raised for any complete quest. The popup message and the
                // already-completed flag are handled only the first time per line.
                if (isComplete == true)
                {
                    isNoticeQuest = true;
                    if (user.GetQuestCompleteAlready(info.number) == 0)
                    {
                        user.SetQuestCompleteAlready(info.number, 1);

                        StringBuilder sbNameKey = new StringBuilder();
                        // The message key is "questAim_" followed by the numeric quest type, and
                        // some cases append a suffix to it.
                        sb.Length = 0;
                        sb.Append("questAim_");
                        sb.Append((int)info.type);
                        switch (info.type)
                        {
                            case DataType.QUEST_TYPE.GROW:
                                // A grow count of 0 uses the "_first" variant of the message,
                                // which takes only the ginseng id.
                                if (compare == 0)
                                {
                                    sb.Append("_first");
                                    GameMgr.instance.SetCompleteNotice(string.Format(instance.GetLocalText(sb.ToString()), info.val.ToString()));
                                }
                                else
                                {
                                    GameMgr.instance.SetCompleteNotice(string.Format(instance.GetLocalText(sb.ToString()), info.val.ToString(), info.currentAim.ToString(), compare.ToString()));
                                }
                                break;
                            case DataType.QUEST_TYPE.HOUSE_BUY:
                                sbNameKey.Length = 0;
                                sbNameKey.Append("house_");
                                sbNameKey.Append(info.val.Get());
                                GameMgr.instance.SetCompleteNotice(string.Format(instance.GetLocalText(sb.ToString()), instance.GetLocalText(sbNameKey.ToString())));
                                break;
                            case DataType.QUEST_TYPE.PET_BUY:
                                DataType.PetInfo pInfo1 = instance._petData.Find(x => x.id == info.val.Get());
                                sbNameKey.Length = 0;
                                sbNameKey.Append("pet_");
                                if (pInfo1 != null)
                                    sbNameKey.Append(pInfo1.name);
                                GameMgr.instance.SetCompleteNotice(string.Format(instance.GetLocalText(sb.ToString()), instance.GetLocalText(sbNameKey.ToString())));
                                break;
                            case DataType.QUEST_TYPE.FAST_CONSTRUCT:
                            case DataType.QUEST_TYPE.TRY_COUNT:
                            case DataType.QUEST_TYPE.GINSENG_FIND:
                            case DataType.QUEST_TYPE.SPEND_MONEY:
                            case DataType.QUEST_TYPE.HINT:
                            case DataType.QUEST_TYPE.HIDDEN:
                                GameMgr.instance.SetCompleteNotice(string.Format(instance.GetLocalText(sb.ToString()), info.currentAim.ToString(), compare.ToString()));
                                break;
                            case DataType.QUEST_TYPE.MADE_COMBO_COUNT:
                                // A combo target above 1 uses the "_combo" message, which also
                                // shows the target.
                                if (info.currentAim.BiggerThan(new DataType.IVal(1)))
                                {
                                    sb.Append("_combo");
                                    GameMgr.instance.SetCompleteNotice(string.Format(instance.GetLocalText(sb.ToString()), info.val.ToString(), info.currentAim.ToString()));
                                }
                                else
                                {
                                    GameMgr.instance.SetCompleteNotice(string.Format(instance.GetLocalText(sb.ToString()), info.val.ToString()));
                                }
                                break;
                            case DataType.QUEST_TYPE.OBTAIN_ATTR:
                                sbNameKey.Length = 0;
                                sbNameKey.Append("attr_");
                                sbNameKey.Append(info.val.Get());
                                GameMgr.instance.SetCompleteNotice(string.Format(instance.GetLocalText(sb.ToString()), instance.GetLocalText(sbNameKey.ToString()), info.currentAim.ToString()));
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
                                GameMgr.instance.SetCompleteNotice(instance.GetLocalText(sb.ToString()));
                                break;
                            case DataType.QUEST_TYPE.FEED_NORMAL:
                            case DataType.QUEST_TYPE.FEED_SUPER:
                            case DataType.QUEST_TYPE.PET_UPGRADE:
                                DataType.PetInfo pInfo2 = instance._petData.Find(x => x.id == info.val.Get());
                                sbNameKey.Length = 0;
                                sbNameKey.Append("pet_");
                                if (pInfo2 != null)
                                    sbNameKey.Append(pInfo2.name);
                                GameMgr.instance.SetCompleteNotice(string.Format(instance.GetLocalText(sb.ToString()), instance.GetLocalText(sbNameKey.ToString()), info.currentAim.ToString(), compare.ToString()));
                                break;
                            case DataType.QUEST_TYPE.KILL_PET:
                            case DataType.QUEST_TYPE.REVIVE_PET:
                                DataType.PetInfo pInfo3 = instance._petData.Find(x => x.id == info.val.Get());
                                sbNameKey.Length = 0;
                                sbNameKey.Append("pet_");
                                if (pInfo3 != null)
                                    sbNameKey.Append(pInfo3.name);
                                GameMgr.instance.SetCompleteNotice(string.Format(instance.GetLocalText(sb.ToString()), instance.GetLocalText(sbNameKey.ToString())));
                                break;
                            case DataType.QUEST_TYPE.COMPOSE:
                                sbNameKey.Length = 0;
                                // The material in val decides which material name key fills the
                                // message.
                                switch ((DataType.MATERIAL_TYPE)info.val.Get())
                                {
                                    case DataType.MATERIAL_TYPE.SUPERFOOD:
                                        sbNameKey.Append("m_superfood");
                                        break;
                                    case DataType.MATERIAL_TYPE.FABRIC:
                                        sbNameKey.Append("m_fabric");
                                        break;
                                    case DataType.MATERIAL_TYPE.BRICK:
                                        sbNameKey.Append("m_brick");
                                        break;
                                    case DataType.MATERIAL_TYPE.BOLT:
                                        sbNameKey.Append("m_bolt");
                                        break;
                                }
                                GameMgr.instance.SetCompleteNotice(string.Format(instance.GetLocalText(sb.ToString()), instance.GetLocalText(sbNameKey.ToString()), info.currentAim.ToString(), compare.ToString()));
                                break;
                        }
                    }
                }
            }
        }

        // The badge state is kept in PlayerPrefs as well as being shown in the scene.
        if (isNoticeQuest == true)
        {
            PlayerPrefs.SetInt("isNoticeQuest", 1);
            GameMgr.instance.notice_quest.SetActive(true);
        }
    }

    /// <summary>
    /// Pays out the current step of quest line number and moves the line forward. number must match
    /// an entry in _questData. The reward is read from the shared entry before SetQuestData
    /// replaces it with the next step, so this order must stay.
    /// </summary>
    public void RecvQuestReward(int number)
    {
        DataType.QuestInfo info = _questData.Find(x => x.number == number);
        int step = user.GetQuestStep(info.number).Get();
        // Steps are stored in user and advanced by one per reward claimed.
        step++;
        user.SetQuestStep(info.number, step);
        if (info.rewardType == DataType.QUEST_REWARD_TYPE.SUPER_FOOD)
        {
            user.AddSuperFood(Convert.ToInt32(info.currentReward.ToNumberString()), true);
        }
        else if (info.rewardType == DataType.QUEST_REWARD_TYPE.MONEY)
        {
            user.AddMoney(info.currentReward);
        }
        else if (info.rewardType == DataType.QUEST_REWARD_TYPE.GOLD)
        {
            user.AddGold(info.currentReward);
        }
        else if (info.rewardType == DataType.QUEST_REWARD_TYPE.FOOD)
        {
            user.AddFood(Convert.ToInt32(info.currentReward.ToNumberString()), true);
        }
        else if (info.rewardType == DataType.QUEST_REWARD_TYPE.RANDOM_BOX_NORMAL)
        {
            user.AddRandomBox(Convert.ToInt32(info.currentReward.ToNumberString()), false);
        }
        else if (info.rewardType == DataType.QUEST_REWARD_TYPE.RANDOM_BOX_HIGH)
        {
            user.AddRandomBox(Convert.ToInt32(info.currentReward.ToNumberString()), true);
        }
        // Loads the next step only for this line, then schedules a save.
        SetQuestData(info.number);
        SaveUserData();

        // Refreshes the bottom panel only when it is open and showing type 7.
        if (GameMgr.instance.isBottomPanelShow && GameMgr.instance.bottomPanelCtrl.type == 7)
        {
            GameMgr.instance.bottomPanelCtrl.RefreshPanel();
        }

        int cnt = 0;
        StringBuilder sbAdbrix = new StringBuilder();
        if (info.number == 4)
        {
            sbAdbrix.Append("quest_cha_gain");
            cnt = PlayerPrefs.GetInt(sbAdbrix.ToString());
            cnt++;
            PlayerPrefs.SetInt(sbAdbrix.ToString(), cnt);
        }
        else if (info.number == 5)
        {
            sbAdbrix.Append("quest_ttl sales");
            cnt = PlayerPrefs.GetInt(sbAdbrix.ToString());
            cnt++;
            PlayerPrefs.SetInt(sbAdbrix.ToString(), cnt);
        }
        else if (info.number == 3)
        {
            sbAdbrix.Append("quest_farming");
            cnt = PlayerPrefs.GetInt(sbAdbrix.ToString());
            cnt++;
            PlayerPrefs.SetInt(sbAdbrix.ToString(), cnt);
        }
        else if (info.number == 1)
        {
            sbAdbrix.Append("quest_best year ginseng");
            cnt = PlayerPrefs.GetInt(sbAdbrix.ToString());
            cnt++;
            PlayerPrefs.SetInt(sbAdbrix.ToString(), cnt);
        }

        if (cnt > 0)
        {
            if (cnt < 10)
            {
                sbAdbrix.Append(" ");
                sbAdbrix.Append(cnt.ToString());
                AdbrixMgr.instance.Adbrix_retention(sbAdbrix.ToString());
            }
            else if (cnt == 10)
            {
                sbAdbrix.Append(" 10over");
                AdbrixMgr.instance.Adbrix_retention(sbAdbrix.ToString());
            }
        }
    }

    /// <summary>
    /// Fades the logo sprite in over about ten frames, sends the "bi" events, holds it for a
    /// second, and fades it out. Alpha is then forced to 0 in case float steps left a small value.
    /// After half a second it starts ShowTitle.
    /// </summary>
    IEnumerator ShowBI()
    {
        Color color = BI.color;

        for (float i = 0; i < 1; i += 0.1f)
        {
            color = new Color(1, 1, 1, i);
            BI.color = color;
            yield return null;
        }
        AdbrixMgr.instance.Adbrix_firstTimeExperience("bi");
        AdbrixMgr.instance.Adbrix_retention("bi");
        yield return new WaitForSeconds(1f);
        for (float i = 1; i > 0; i -= 0.1f)
        {
            color = new Color(1, 1, 1, i);
            BI.color = color;
            yield return null;
        }
        BI.color = new Color(1, 1, 1, 0);

        yield return new WaitForSeconds(0.5f);
        StartCoroutine(ShowTitle());
    }

    IEnumerator ShowTitle()
    {
        StartCoroutine(LoadTimer());
        StartCoroutine(SetConfig());
        for (float i = 0; i < 1; i += 0.1f)
        {
            Color color = titleSp.color;
            color = new Color(i, i, i, 1);
            titleSp.color = color;
            yield return null;
        };
        AdbrixMgr.instance.Adbrix_firstTimeExperience("home");
        AdbrixMgr.instance.Adbrix_retention("home");

        copyright.SetActive(true);
        ver.SetActive(true);
        sb.Length = 0;
        sb.Append("VER ");
        sb.Append(Application.version);
        ver.GetComponent<Text>().text = sb.ToString();

        loadingText.SetActive(true);
    }

    /// <summary>
    /// Leaves for the game scene as soon as loading completes, without waiting for input.
    /// </summary>
    void ShowStartButton()
    {
        GoGameScene();
    }

    /// <summary>
    /// Needs objects named "S_start" and "DataMgr" in the scene. Keeping "DataMgr" alive across the
    /// scene load keeps this singleton, its loaded tables and its running coroutines.
    /// </summary>
    public void GoGameScene()
    {
        GameObject.Find("S_start").GetComponent<AudioSource>().Play();
        startButton.SetActive(false);
        DontDestroyOnLoad(GameObject.Find("DataMgr"));
        SceneManager.LoadScene("MainScene");
    }

    /// <summary>
    /// Sorts each language entry: keys containing "tip_" are appended to the tip list in file
    /// order, and every other key goes into the dictionary. Keys containing "tuto_" are also
    /// counted.
    /// </summary>
    private void SetLocalText(DataType.LocalInfo info)
    {
        if (info.key.Contains("tip_"))
        {
            _tipTxt.Add(info.val);
        }
        else
        {
            if (info.key.Contains("tuto_"))
            {
                tutorialCount++;
            }
            _localTxt.Add(info.key, info.val);
        }
    }

    /// <summary>
    /// Returns "NOT FOUND : &lt;key&gt;" for a missing key instead of throwing, and logs the miss.
    /// Literal backslash-n sequences in the stored text become real line breaks.
    /// </summary>
    public string GetLocalText(string key)
    {
        string val = null;
        try
        {
            val = _localTxt[key];
        }
        catch (Exception)
        {
            Debug.Log("Not found localText. key -> " + key);
        }

        if (val == null)
        {
            val = "NOT FOUND : " + key;
        }
        val = val.Replace ("\\n", "\n");
        
        return val;
    }

    /// <summary>
    /// index must lie between 0 and the tip count minus one; tips are ordered as they appear in the
    /// language file.
    /// </summary>
    public string GetTipText(int index)
    {
        string val = null;
        val = _tipTxt[index];

        return val;
    }

    //Language 바꿔줌
    public void LocalizeAll()
    {
        GameObject[] texts;

        texts = GameObject.FindGameObjectsWithTag("LOCALIZABLE");

        foreach (GameObject go in texts)
        {
            Text textComp = go.GetComponent<Text>();

            string val = null;
            val = _localTxt[go.name];
            val = val.Replace("\\n", "\n");

            if (val != null && textComp != null)
            {
                textComp.text = val;
            }
        }
    }

    /// <summary>
    /// Builds one flag per "tuto_" key from PlayerPrefs "tutorial_0" upward, with missing keys read
    /// as 0. It needs the language table loaded first so tutorialCount is final.
    /// </summary>
    private void SetTutorial()
    {
        _tutorial = new int[tutorialCount];
        for (int i = 0; i < tutorialCount; i++)
        {
            sb.Length = 0;
            sb.Append("tutorial_");
            sb.Append(i.ToString());
            _tutorial[i] = PlayerPrefs.GetInt(sb.ToString());
        }
    }

    private void SetHouseData(DataType.HouseInfo info)
    {
        _houseData.Add(info);
    }

    private void SetItemData(DataType.ItemInfo info)
    {
        _itemData.Add(info);
    }

    /// <summary>
    /// Sorts ginseng records by id: 10000 and above go to the hidden list, 83 to 9999 are dropped,
    /// and the rest join the main list. A record with a non-zero house also increments that house's
    /// gCnt.
    /// </summary>
    private void SetGinsengData(DataType.GinsengInfo info)
    {
        if (info.id >= 10000)
        {
            _hiddenData.Add(info);
            return;
        }
        if (info.id > 82)
            return;

        _ginsengData.Add(info);

        if (info.house != 0)
        {
            DataType.HouseInfo hInfo = _houseData.Find(x => x.id == info.house);
            if (hInfo != null)
                hInfo.gCnt++;
        }
    }
    /// <summary>
    /// Requests the remote JSON config and applies it only if the request succeeds. ConfigTimer
    /// starts loading after 2 seconds regardless, so a late reply still updates these fields but no
    /// longer delays loading.
    /// </summary>
    public IEnumerator SetConfig()
    {
        isStartLoadData = false;
        StartCoroutine(ConfigTimer());
        WWW www = new WWW("https://config.example/Config.json?dl=1");
        yield return www;
        if (string.IsNullOrEmpty(www.error))
        {
            config = JsonUtility.FromJson<DataType.ConfigData>(www.text);
            isLoadPuzzle = config.isLoadPuzzle;

            // An empty coupon clears the code. Any other value is kept encrypted until
            // getActiveCoupon is called.
            if (config.coupon != string.Empty)
            {
                activeCouponCode = EncryptData(config.coupon);
            }
            else
            {
                activeCouponCode = string.Empty;
            }

            if (config.iosOff != Application.version)
            {
                isIOSCouponOn = false;
            }

            // A non-empty required version that differs from the app version turns on the forced
            // update flag.
            if (config.aVer != string.Empty && config.aVer != Application.version)
            {
                isForceUpdate = true;
            }
        }
        // Called on both success and failure, so a failed request does not block loading.
        StartLoadData();
        yield return null;
    }

    /// <summary>
    /// Returns the plain coupon text, or an empty string when the config supplied none.
    /// </summary>
    public string getActiveCoupon()
    {
        if (activeCouponCode != string.Empty)
        {
            return Decrypt(activeCouponCode);
        }
        else
        {
            return string.Empty;
        }
    }

    /// <summary>
    /// Fallback so a slow or missing config reply starts loading after 2 seconds.
    /// </summary>
    IEnumerator ConfigTimer()
    {
        yield return new WaitForSeconds(2);
        StartLoadData();
    }

    /// <summary>
    /// Whichever caller arrives first starts the chain at the language table; later calls do
    /// nothing while the flag stays set.
    /// </summary>
    private void StartLoadData()
    {
        if (!isStartLoadData)
        {
            isStartLoadData = true;
            StartCoroutine(LoadData(DATA_TYPE.LOCALIZE));
        }
    }
}
