using UnityEngine;
using System.Collections;
using System;
using System.Xml.Serialization;
using System.IO;
using System.Xml;
using System.Collections.Generic;
using System.Security.Cryptography;
using quicksdk;


public class StaticDataMgr : MonoBehaviour
{
    public static StaticDataMgr mInstance = null;

    public GameObject xmlDataReaderPrefab;
    public float mLoadPercent = 0;

    public bool forToolMode = true;
    AssetBundle xmlAssetBundle;
    int xmlFileCount = 4;
    bool mbReading = false;
    int dataTotalLine = 0;
    int dataReadLine = 0;

    public enum mPlatformType
    {
        ANDROID = 0,
        IPHONE = 1,
        STANDALONE_WIN = 2
    }

    //数据版本控制
    public AssetBundle xmlBundle;
    public bool isDebug = false;
    public int version = 0;
    public bool reLogintag = false;
    public string mUrl = "http://192.168.1.166:8888/";
    public string mUrl_dev = "http://192.168.1.166:8888/";
    //
    public string mServerListUrl_Youyi = string.Empty;//正式服务器列表-youyi
    public string mServerListUrl_IOS = string.Empty;//正式服务器列表-ios
    public string mServerListUrl_TapTap = "http://203.0.113.10:8888/ServerList.txt";//正式服务器列表-taptap
    public string mServerListUrl_BanShu = "http://203.0.113.10:8888/ServerList.txt";//正式服务器列表-banshu
    public string mServerListUrl_InTouch = string.Empty;//正式服务器列表-intouch

    public string mServerListUrl_BanShuTest = "http://203.0.113.10:8888/ServerList.txt";//测试服务器列表-banshu
    public string mServerListUrl_IOSTest = "http://203.0.113.10:8888/ServerList_dev.txt";//测试服务器列表-ios
    public string mServerListUrl_TapTapTest = "http://203.0.113.10:8888/ServerList_dev.txt";//测试服务器列表-taptap
    public string mServerListUrl_YouyiTest = string.Empty;//测试服务器列表-youyi
    public string mServerListUrl_InTouchTest = string.Empty;//测试服务器列表-intouch

    //
    public string mShareUrl = "";
    public ServerInfo curServerInfo = new ServerInfo();

    public enum mAppType
    {
        FORMAL = 0,
        TEST = 1,
    }
    public mAppType appType = mAppType.FORMAL;

    public enum mMoneyType
    {
        YMB,
        DOLLIAR
    }
    public static bool isChapterBack = false;  //进入章节
    public static bool isChapterBackStage2 = false; //判断是否显示第二关引导
    public mMoneyType moneytype = mMoneyType.YMB;

    public mPlatformType platform = mPlatformType.STANDALONE_WIN;
    public mEversionType eversionType = mEversionType.TapTap;
    //
    public void SetreLogintag()
    {
        reLogintag = true;
    }


    public GameRoleInfo GetUserInfo()
    {
        return new GameRoleInfo()
        {
            gameRoleID = PlayerMgr.GetInstance().mLocalPlayer.GetAccount().mCurHeroID.ToString(),
            gameRoleLevel = PlayerMgr.GetInstance().mLocalPlayer.GetAccount().mAccountLevel.ToString(),
            gameRoleName = PlayerMgr.GetInstance().mLocalPlayer.GetAccount().mAccountName,
            serverID = this.curServerInfo.id.ToString(),
            serverName = this.curServerInfo.name,
            professionId = PlayerMgr.GetInstance().mLocalPlayer.GetAccount().mCurHeroID.ToString(),
        };
    }

    public SFOnlineUser SFOnineUserinfo()
     {
        return new SFOnlineUser()
        {
            roleId = PlayerMgr.GetInstance().mLocalPlayer.GetAccount().mCurHeroID.ToString(),
            roleName = PlayerMgr.GetInstance().mLocalPlayer.GetAccount().mAccountName,
            roleLevel = PlayerMgr.GetInstance().mLocalPlayer.GetAccount().mAccountLevel.ToString(),
            zoneId = this.curServerInfo.id.ToString(),
            zoneName = this.curServerInfo.name,
            balance = PlayerMgr.GetInstance().mLocalPlayer.GetAccount().mDollar.ToString(),
            vip = "1",
            partyName = "无帮派",
            roleCTime = "233",
            roleLevelMTime = "-1"
        };
     
    }
    
    private void Awake()
    {
#if UNITY_ANDROID
        platform = mPlatformType.ANDROID;
#elif UNITY_IOS
        platform = mPlatformType.IPHONE;
#elif UNITY_STANDALONE_WIN
        platform = mPlatformType.STANDALONE_WIN;
#endif
        mInstance = this;

        if (Application.isEditor)
        {
            this.isDebug = true;
        }
        else
        {
            this.isDebug = false;
        }

        if (this.isDebug)
        {
            if (!forToolMode)
            {
                StartCoroutine(LoadData());
            }
        }
        else
        {
            Caching.CleanCache();
            switch (appType)
            {
                case mAppType.FORMAL:
                    StartCoroutine(LoadVersion(platform));
                    break;
                case mAppType.TEST:
                    StartCoroutine(LoadVersionTest(platform));
                    break;
                default:
                    break;
            }

            StartCoroutine(GetShareUrl());
        }
        
    }

    void Start()
    {
        Debug.Log("\r\nEversionType : " + this.eversionType + "\r\n");
        switch (this.eversionType)
        {
            case mEversionType.Youyi:
            case mEversionType.Quick:
            case mEversionType.Xq:
            case mEversionType.YJ:
            case mEversionType.LorvitorPay:
            case mEversionType.InTouch:
            case mEversionType.YJ_YY:
            case mEversionType.NJ:
                ChannelsSdkMgr.GetInstance().InitSdk(this.GetComponent<SdkDelegateMgr>());
                break;
            default:
                break;
        }
    }

    //正式
    string FORMALGetType()
    {
        string type = string.Empty;
        switch (eversionType)
        {
            case mEversionType.TapTap:
                type = mServerListUrl_TapTap;
                break;
            case mEversionType.IOS:
            case mEversionType.Google:
                type = mServerListUrl_IOS;
                break;
            case mEversionType.Youyi:
            case mEversionType.Quick:
            case mEversionType.Xq:
            case mEversionType.YJ:
            case mEversionType.LorvitorPay:
            case mEversionType.YJ_YY:
            case mEversionType.NJ:
                type = mServerListUrl_Youyi;
                break;
            case mEversionType.InTouch:
                type = mServerListUrl_InTouch;
                break;
            case mEversionType.Banshu:
                type = mServerListUrl_BanShu;
                break;
            default:
                break;
        }

        return type;
    }
    
    private IEnumerator GetShareUrl()
    {
        string url = string.Empty;

        switch (this.eversionType)
        {
            case mEversionType.IOS:
            case mEversionType.Google:
                url = this.mServerListUrl_IOS;
                break;
            case mEversionType.TapTap:
                url = this.mServerListUrl_TapTap;
                break;
            case mEversionType.Youyi:
                url = this.mServerListUrl_Youyi;
                break;
            default:
                break;
        }

        WWW www = new WWW(url + "Config.txt");
        yield return www;
    }

    //测试
    string TESTGetType()
    {
        string type = string.Empty;
        switch (mInstance.eversionType)
        {
            case mEversionType.TapTap:
                type = mServerListUrl_TapTapTest;
                break;
            case mEversionType.IOS:
            case mEversionType.Google:
                type = mServerListUrl_IOSTest;
                break;
            case mEversionType.Youyi:
            case mEversionType.Quick:
            case mEversionType.Xq:
            case mEversionType.YJ:
            case mEversionType.LorvitorPay:
            case mEversionType.YJ_YY:
            case mEversionType.NJ:
                type = mServerListUrl_YouyiTest;
                break;
            case mEversionType.InTouch:
                type = mServerListUrl_InTouchTest;
                break;
            case mEversionType.Banshu:
                type = mServerListUrl_BanShuTest;
                break;
            default:
                break;
        }

        return type;
    }

    IEnumerator LoadVersion(mPlatformType type)
    {

        switch (type)
        {
            case mPlatformType.STANDALONE_WIN:
                {
                    WWW www = new WWW(FORMALGetType() + "xml/win/xmlversion.txt");
                    yield return www;
                    if (www.error == null)
                    {
                        version = int.Parse(www.text);
                        StartCoroutine(new CacheLoadAssetBundle(FORMALGetType() + "xml/win/xmlwin", version).DownloadAndCache());
                    }
                    else
                    {
                        StartCoroutine(LoadVersion(platform));
                    }
                }
                break;
            case mPlatformType.ANDROID:
                {
                    WWW www = new WWW(FORMALGetType() + "xml/android/xmlversion.txt");
                    yield return www;
                    if (www.error == null)
                    {
                        version = int.Parse(www.text);
                        StartCoroutine(new CacheLoadAssetBundle(FORMALGetType() + "xml/android/xmlandroid", version).DownloadAndCache());
                    }
                    else
                    {
                        StartCoroutine(LoadVersion(platform));
                    }
                }
                break;
            case mPlatformType.IPHONE:
                {
                    WWW www = new WWW(FORMALGetType() + "xml/ios/xmlversion.txt");
                    yield return www;
                    if (www.error == null)
                    {
                        version = int.Parse(www.text);
                        StartCoroutine(new CacheLoadAssetBundle(FORMALGetType() + "xml/ios/xmlios", version).DownloadAndCache());
                    }
                    else
                    {
                        StartCoroutine(LoadVersion(platform));
                    }
                }
                break;
            default:
                break;
        }
    }

    IEnumerator LoadVersionTest(mPlatformType type)
    {

        switch (type)
        {
            case mPlatformType.STANDALONE_WIN:
                {
                    WWW www = new WWW(TESTGetType() + "xml/win/xmlversion.txt");
                    yield return www;
                    if (www.error == null)
                    {
                        version = int.Parse(www.text);
                        StartCoroutine(new CacheLoadAssetBundle(TESTGetType() + "xml/win/xmlwin", version).DownloadAndCache());
                    }
                    else
                    {
                        StartCoroutine(LoadVersionTest(platform));
                    }
                }
                break;
            case mPlatformType.ANDROID:
                {
                    WWW www = new WWW(TESTGetType() + "xml/android/xmlversion.txt");
                    yield return www;
                    if (www.error == null)
                    {
                        version = int.Parse(www.text);
                        StartCoroutine(new CacheLoadAssetBundle(TESTGetType() + "xml/android/xmlandroid", version).DownloadAndCache());
                    }
                    else
                    {
                        StartCoroutine(LoadVersionTest(platform));
                    }
                }
                break;
            case mPlatformType.IPHONE:
                {
                    WWW www = new WWW(TESTGetType() + "xml/ios/xmlversion.txt");
                    yield return www;
                    if (www.error == null)
                    {
                        version = int.Parse(www.text);
                        StartCoroutine(new CacheLoadAssetBundle(TESTGetType() + "xml/ios/xmlios", version).DownloadAndCache());
                    }
                    else
                    {
                        StartCoroutine(LoadVersionTest(platform));
                    }
                }
                break;
            default:
                break;
        }
    }

    public void LoadXmlBundle(AssetBundle assetBundle)
    {
        xmlBundle = assetBundle;
        StartCoroutine(LoadData());
    }


    public IEnumerator LoadData()
    {
        mLoadPercent = 0f;
        if (forToolMode == false)
        {
            TextAsset textAsset;
            if (isDebug)
            {
                textAsset = Resources.Load("Xml/TotalDataLine") as TextAsset;
            }
            else
            {
                textAsset = xmlBundle.LoadAsset("TotalDataLine", typeof(TextAsset)) as TextAsset;
            }

            if (textAsset != null)
            {
                MemoryStream ms = new MemoryStream(textAsset.bytes);
                BinaryReader br = new BinaryReader(ms);
                dataTotalLine = Mathf.Max(1, br.ReadInt32());
            }
            else
            {
                Debug.LogError("Can't Read Data File:TotalDataLine.bytes");
            }
            dataReadLine = 0;
        }
        else
        {
            MacroCfgMgr.mInstance.LoadCfg();
        }

        if (forToolMode)
        {
            LoadStringDataXmlWorker<StringData>("Local/Strings.xml", StrMgr.S);
            StartCoroutine(LoadDataXmlWorker<CardConfigData>("CardConfig.xml", cardConfigDataMa));
            StartCoroutine(LoadDataXmlWorker<SkillConfigData>("SkillConfig.xml", skillConfigDataMap));
            StartCoroutine(LoadDataXmlWorker<HeroConfigData>("HeroConfig.xml", heroConfigDataMap));
            StartCoroutine(LoadDataXmlWorker<HeroLevelData>("HeroLevel.xml", heroLevelDataMap));
            StartCoroutine(LoadDataXmlWorker<DrugConfigData>("DrugConfig.xml", drugConfigDataMap));
            StartCoroutine(LoadDataXmlWorker<SkillCardData>("SkillCard.xml", skillCardDataMap));//技能卡数据
            StartCoroutine(LoadDataXmlWorker<PetConfigData>("PetConfig.xml", petConfigDataMap));//宠物数据
            StartCoroutine(LoadDataXmlWorker<PetAttrUpRule>("PetAttribute.xml", petAttrUpRuleMap));//宠物强化成长数据
            StartCoroutine(LoadDataXmlWorker<PetUpgradeRule>("PetUpgrade.xml", petUpRuleMap));
            StartCoroutine(LoadDataXmlWorker<MaterialData>("Material.xml", materialDataMap));
            StartCoroutine(LoadDataXmlWorker<StageConfigData>("StageConfig.xml", stageConfigDataMap));
            StartCoroutine(LoadDataXmlWorker<BuffConfigDate>("BuffConfig.xml", buffConfigDataMap));
            StartCoroutine(LoadDataXmlWorker<TaskConfigData>("TaskConfig.xml", taskConfigDataMap));
            StartCoroutine(LoadDataXmlWorker<ShopConfigData>("Shop.xml", shopConfigDataMap));
            StartCoroutine(LoadDataXmlWorker<ShopEliteData>("ShopElite.xml", shopEliteDataMap));
            StartCoroutine(LoadDataXmlWorker<NewBieGuideData>("NewbieGuide.xml", guiderConfigDataMap));
            StartCoroutine(LoadDataXmlWorker<ToturialData>("TutorialConfig.xml", toturialConfigDataMap));
            StartCoroutine(LoadDataXmlWorker<SkillEffectConfigData>("SkillEffectConfig.xml", SkillEffectConfigDataMap));
            StartCoroutine(LoadDataXmlWorker<DailyLoginRewardData>("DailyLogin.xml", dailyLoginRewardDataMap));
            StartCoroutine(LoadDataXmlWorker<PayConfigData>("Pay.xml", PayConfigDataMap));
            StartCoroutine(LoadDataXmlWorker<GoldMineData>("GoldMine.xml", goldMineDataMap));
            StartCoroutine(LoadDataXmlWorker<ShopPackageData>("ShopPackage.xml", ShopPackageDataMap));
            StartCoroutine(LoadDataXmlWorker<ShopFollowerData>("ShopFollower.xml", ShopFollowerDataMap));
            StartCoroutine(LoadDataXmlWorker<PvpData>("pvp.xml", PvpDateMap));
            StartCoroutine(LoadDataXmlWorker<ActivityData>("Activity.xml", activityDataMap));
        }
        else
        {
            StartCoroutine(LoadDataBinWorker<StringData>("Strings.bytes", StrMgr.S));
            StartCoroutine(LoadDataBinWorker<CardConfigData>("CardConfig.bytes", cardConfigDataMa));
            StartCoroutine(LoadDataBinWorker<SkillConfigData>("SkillConfig.bytes", skillConfigDataMap));
            StartCoroutine(LoadDataBinWorker<HeroConfigData>("HeroConfig.bytes", heroConfigDataMap));
            StartCoroutine(LoadDataBinWorker<HeroLevelData>("HeroLevel.bytes", heroLevelDataMap));
            StartCoroutine(LoadDataBinWorker<DrugConfigData>("DrugConfig.bytes", drugConfigDataMap));
            StartCoroutine(LoadDataBinWorker<SkillCardData>("SkillCard.bytes", skillCardDataMap));//技能卡数据
            StartCoroutine(LoadDataBinWorker<PetConfigData>("PetConfig.bytes", petConfigDataMap));//宠物数据
            StartCoroutine(LoadDataBinWorker<PetAttrUpRule>("PetAttribute.bytes", petAttrUpRuleMap));//宠物强化成长数据
            StartCoroutine(LoadDataBinWorker<PetUpgradeRule>("PetUpgrade.bytes", petUpRuleMap));
            StartCoroutine(LoadDataBinWorker<MaterialData>("Material.bytes", materialDataMap));
            StartCoroutine(LoadDataBinWorker<StageConfigData>("StageConfig.bytes", stageConfigDataMap));
            StartCoroutine(LoadDataBinWorker<BuffConfigDate>("BuffConfig.bytes", buffConfigDataMap));
            StartCoroutine(LoadDataBinWorker<TaskConfigData>("TaskConfig.bytes", taskConfigDataMap));
            StartCoroutine(LoadDataBinWorker<ShopConfigData>("Shop.bytes", shopConfigDataMap));
            StartCoroutine(LoadDataBinWorker<ShopEliteData>("ShopElite.bytes", shopEliteDataMap));
            StartCoroutine(LoadDataBinWorker<NewBieGuideData>("NewbieGuide.bytes", guiderConfigDataMap));
            StartCoroutine(LoadDataBinWorker<ToturialData>("TutorialConfig.bytes", toturialConfigDataMap));
            StartCoroutine(LoadDataBinWorker<SkillEffectConfigData>("SkillEffectConfig.bytes", SkillEffectConfigDataMap));
            StartCoroutine(LoadDataBinWorker<DailyLoginRewardData>("DailyLogin.bytes", dailyLoginRewardDataMap));
            StartCoroutine(LoadDataBinWorker<PayConfigData>("Pay.bytes", PayConfigDataMap));
            StartCoroutine(LoadDataBinWorker<GoldMineData>("GoldMine.bytes", goldMineDataMap));
            StartCoroutine(LoadDataBinWorker<ShopPackageData>("ShopPackage.bytes", ShopPackageDataMap));
            StartCoroutine(LoadDataBinWorker<ShopFollowerData>("ShopFollower.bytes", ShopFollowerDataMap));
            StartCoroutine(LoadDataBinWorker<PvpData>("pvp.bytes", PvpDateMap));
            StartCoroutine(LoadDataBinWorker<ActivityData>("Activity.bytes", activityDataMap));
        }

        while (mbReading)
        {
            yield return null;
        }
        mLoadPercent = 1.0f;

        if (xmlBundle != null)
        {
            xmlBundle.Unload(false);
        }
        yield return null;
        EventMgr.FireEvent("ReadDataDone", null);
    }


    System.IO.Stream OpenBinDataFile(string filename)
    {
        string loadName = filename.Remove(filename.IndexOf("."));
        TextAsset ta;

        if (isDebug)
        {
            ta = Resources.Load("Xml/" + loadName) as TextAsset;
        }
        else
        {
            ta = xmlBundle.LoadAsset(filename, typeof(TextAsset)) as TextAsset;
        }

        if (ta != null)
        {
            return FileDes.DecryptDataToStream(ta.bytes);
        }
        else
        {
            Debug.LogError("Error to open file :Assets/Resources/Xml/" + filename);
        }
        return null;
    }

    void LoadStringDataXmlWorker<ClassType>(string filename, object dic) where ClassType : BaseDataObject, new()
    {
        mbReading = true;

        GameObject go = GameObject.Instantiate(xmlDataReaderPrefab) as GameObject;
        XmlDataReader reader = go.GetComponent("XmlDataReader") as XmlDataReader;
        Dictionary<int, ClassType> dataMap = dic as Dictionary<int, ClassType>;

        reader.OpenFile(filename,xmlAssetBundle);

        if (reader.rowCount > 0)
        {
            float percent = 1f / xmlFileCount / (float)reader.rowCount;
            for (int i = 0; i < reader.rowCount; ++i)
            {
                ClassType d = new ClassType();

                if (!reader.FillObject(d))
                {
                    break;
                }

                dataMap.Add(d.mID, d);
                mLoadPercent += percent;
            }

            System.Console.WriteLine(filename + " Data Load OK!");
        } 
        mbReading = false;
    }

    IEnumerator LoadDataXmlWorker<ClassType>(string filename, object dic) where ClassType : BaseDataObject, new()
    {
        mbReading = true;

        GameObject go = GameObject.Instantiate(xmlDataReaderPrefab) as GameObject;
        XmlDataReader reader = go.GetComponent("XmlDataReader") as XmlDataReader;
        Dictionary<int, ClassType> dataMap = dic as Dictionary<int, ClassType>;

        reader.OpenFile(filename,xmlAssetBundle);

        if (reader.rowCount > 0)
        {
            float percent = 1f / xmlFileCount / (float)reader.rowCount;
            for (int i = 0; i < reader.rowCount; ++i)
            {
                try
                {
                    ClassType d = new ClassType();

                    if (!reader.FillObject(d))
                    {
                        break;
                    }

                    dataMap.Add(d.mID, d);
                }
                catch (Exception e)
                {
                    Debug.LogError("ReadXml Error: file=" + filename + " | row=" + (i + 2).ToString() + " \n" + e.ToString());
                }

                mLoadPercent += percent;
            }

            System.Console.WriteLine(filename + " Data Load OK!");
        }

        mbReading = false;

        yield return null;
    }

    IEnumerator LoadDataBinWorker<ClassType>(string filename, object dic) where ClassType : BaseDataObject, new()
    {
        mbReading = true;
        Dictionary<int, ClassType> dataMap = dic as Dictionary<int, ClassType>;

        System.IO.BinaryReader br = null;

        System.IO.Stream ds = OpenBinDataFile(filename);
        if (ds == null)
        {
            mbReading = false;
            yield break;
        }

        br = new System.IO.BinaryReader(ds);
        try
        {
            while (true)
            {
                ClassType d = new ClassType();

                d.ReadFromStream(br);

                dataMap.Add(d.mID, d);
                dataReadLine++;
            }
        }
        catch (EndOfStreamException)
        {
            System.Console.WriteLine(filename + "Load Data Done");
        }
        catch (IOException ex)
        {
            System.Console.WriteLine(ex.Message);
        }
        finally
        {
            br.Close();
            FileDes.CloseStream();

            mLoadPercent = Mathf.Min(1, (float)dataReadLine / (float)dataTotalLine);
            mbReading = false;
        }

        yield return null;
    }

    public IEnumerator ConvertData()
    {
        ConvertWorker<StringData>("Strings.bytes", StrMgr.S);//主要目录字符串表
        ConvertWorker<CardConfigData>("CardConfig.bytes", this.cardConfigDataMa);
        ConvertWorker<SkillConfigData>("SkillConfig.bytes", this.skillConfigDataMap);
        ConvertWorker<HeroConfigData>("HeroConfig.bytes", this.heroConfigDataMap);
        ConvertWorker<HeroLevelData>("HeroLevel.bytes", this.heroLevelDataMap);
        ConvertWorker<DrugConfigData>("DrugConfig.bytes", this.drugConfigDataMap);//药品数据
        ConvertWorker<SkillCardData>("SkillCard.bytes", this.skillCardDataMap);//技能卡数据
        ConvertWorker<PetConfigData>("PetConfig.bytes", this.petConfigDataMap);//宠物数据
        ConvertWorker<PetAttrUpRule>("PetAttribute.bytes", this.petAttrUpRuleMap);//宠物强化成长数据
        ConvertWorker<PetUpgradeRule>("PetUpgrade.bytes", petUpRuleMap);//宠物升级成长数据
        ConvertWorker<MaterialData>("Material.bytes", this.materialDataMap);//材料数据
        ConvertWorker<StageConfigData>("StageConfig.bytes", this.stageConfigDataMap);//关卡数据
        ConvertWorker<BuffConfigDate>("BuffConfig.bytes", this.buffConfigDataMap);//buff数据
        ConvertWorker<TaskConfigData>("TaskConfig.bytes", this.taskConfigDataMap);//任务数据
        ConvertWorker<ShopConfigData>("Shop.bytes", this.shopConfigDataMap);//商店数据
        ConvertWorker<ShopEliteData>("ShopElite.bytes", this.shopEliteDataMap);//商店英雄数据
        ConvertWorker<NewBieGuideData>("NewbieGuide.bytes", this.guiderConfigDataMap);//新手引导数据
        ConvertWorker<ToturialData>("TutorialConfig.bytes", this.toturialConfigDataMap);//新手教程数据
        ConvertWorker<SkillEffectConfigData>("SkillEffectConfig.bytes", this.SkillEffectConfigDataMap);//技能效果数据

        ConvertWorker<DailyLoginRewardData>("DailyLogin.bytes", this.dailyLoginRewardDataMap);//每日登入奖励数据

        ConvertWorker<PayConfigData>("Pay.bytes", this.PayConfigDataMap);//付费数据
        ConvertWorker<GoldMineData>("GoldMine.bytes", this.goldMineDataMap);//不动金山数据
        ConvertWorker<ShopPackageData>("ShopPackage.bytes",this.ShopPackageDataMap);//商店礼包数据
        ConvertWorker<ShopFollowerData>("ShopFollower.bytes",this.ShopFollowerDataMap);//商店小弟数据
        ConvertWorker<PvpData>("pvp.bytes",this.PvpDateMap);//pvp

        ConvertWorker<ActivityData>("Activity.bytes",this.activityDataMap);//活动数据

        mLoadPercent = 1f;

        System.IO.FileStream fs = new System.IO.FileStream("Assets/Resources/Xml/TotalDataLine.bytes",
                                                            System.IO.FileMode.OpenOrCreate,
                                                            System.IO.FileAccess.Write);
        System.IO.BinaryWriter bw = new System.IO.BinaryWriter(fs);
        bw.Write(this.dataTotalLine);

        yield return null;
        Debug.Log("ConverDataDone");
    }

    public void ConvertWorker<ClassType>(string filename, object dic) where ClassType : BaseDataObject
    {
        mLoadPercent = 0f;

        string basedir = "Assets/Resources/Xml/";
        string destName = string.Empty;
        string tmpName = string.Empty;
        System.IO.FileStream fss = null;
        System.IO.BinaryWriter bww = null;
        destName = basedir + filename;
        tmpName = destName + "tmp.bytes";
        try
        {
            Dictionary<int, ClassType> dataMap = dic as Dictionary<int, ClassType>;

            if (System.IO.File.Exists(tmpName))
            {
                System.IO.File.Delete(tmpName);
            }

            fss = new System.IO.FileStream(tmpName, System.IO.FileMode.Create,
                                                            System.IO.FileAccess.Write);
            bww = new System.IO.BinaryWriter(fss);

            foreach (KeyValuePair<int, ClassType> it in dataMap)
            {
                it.Value.WriteToStream(bww);
                dataTotalLine++;
            }
        }
        catch (System.IO.IOException o)
        {
            System.Console.WriteLine("Error:" + o.Message + tmpName);
        }
        catch (System.ObjectDisposedException ex)
        {
            System.Console.WriteLine("Error:" + ex.Message + tmpName);
        }
        finally
        {
            bww.Close();
            fss.Close();
            bww = null;
            fss = null;
        }
        FileDes.EncryptFile(tmpName, destName, true);
        System.Console.WriteLine(destName + " ==ConverDataDone====");
    }

    public Dictionary<int, CardConfigData> cardConfigDataMa = new Dictionary<int, CardConfigData>();//卡片数据
    public Dictionary<int, SkillConfigData> skillConfigDataMap = new Dictionary<int, SkillConfigData>();//技能数据
    public Dictionary<int, HeroConfigData> heroConfigDataMap = new Dictionary<int, HeroConfigData>();//英雄数据
    public Dictionary<int, HeroLevelData> heroLevelDataMap = new Dictionary<int, HeroLevelData>();//英雄等级数据

    public Dictionary<int, DrugConfigData> drugConfigDataMap = new Dictionary<int, DrugConfigData>();//药品数据
    public Dictionary<int, SkillCardData> skillCardDataMap = new Dictionary<int, SkillCardData>();//技能卡数据
    public Dictionary<int, PetConfigData> petConfigDataMap = new Dictionary<int, PetConfigData>();//宠物数据
    public Dictionary<int, PetAttrUpRule> petAttrUpRuleMap = new Dictionary<int, PetAttrUpRule>();//宠物强化成长数据
    public Dictionary<int, PetUpgradeRule> petUpRuleMap = new Dictionary<int, PetUpgradeRule>();//宠物升级成长数据
    public Dictionary<int, MaterialData> materialDataMap = new Dictionary<int, MaterialData>();//材料数据
    public Dictionary<int, StageConfigData> stageConfigDataMap = new Dictionary<int, StageConfigData>();//关卡数据
    public Dictionary<int, BuffConfigDate> buffConfigDataMap = new Dictionary<int, BuffConfigDate>();//buff数据
    public Dictionary<int, TaskConfigData> taskConfigDataMap = new Dictionary<int, TaskConfigData>();//任务数据
    public Dictionary<int, ShopConfigData> shopConfigDataMap = new Dictionary<int, ShopConfigData>();//商店数据
    public Dictionary<int, ShopEliteData> shopEliteDataMap = new Dictionary<int, ShopEliteData>();//商店英雄数据
    public Dictionary<int, ShopPackageData> ShopPackageDataMap = new Dictionary<int, ShopPackageData>();//商店礼包数据
    public Dictionary<int, ShopFollowerData> ShopFollowerDataMap = new Dictionary<int, ShopFollowerData>();//商店小弟数据
    public Dictionary<int, NewBieGuideData> guiderConfigDataMap = new Dictionary<int, NewBieGuideData>();//新手引导
    public Dictionary<int, SkillEffectConfigData> SkillEffectConfigDataMap = new Dictionary<int, SkillEffectConfigData>();//技能效果数据

    public Dictionary<int, ToturialData> toturialConfigDataMap = new Dictionary<int, ToturialData>();//教程数据
    public Dictionary<int, DailyLoginRewardData> dailyLoginRewardDataMap = new Dictionary<int, DailyLoginRewardData>();//每日登入奖励数据
    public Dictionary<int, PayConfigData> PayConfigDataMap = new Dictionary<int, PayConfigData>();//付费数据
    public Dictionary<int, GoldMineData> goldMineDataMap = new Dictionary<int, GoldMineData>();//不动金山数据

    public Dictionary<int, PvpData> PvpDateMap = new Dictionary<int, PvpData>();
    public Dictionary<int, ActivityData> activityDataMap = new Dictionary<int, ActivityData>();

    public Dictionary<GlobalDefine.EFunctionSwitch, bool> mAllFunctionSwitch = new Dictionary<GlobalDefine.EFunctionSwitch, bool>();
}
