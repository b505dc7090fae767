/*
 * Loads skin definitions lazily, once, from the Resources text asset Skin/SkinInfo and exposes
 * them as a list of SkinInfo. Each child of the first /SkinInfo/Skins element becomes one
 * SkinInfo, with enums parsed by name and numbers by int.Parse, so a bad attribute throws on the
 * first Instance access. Each SkinInfo derives its spacing and head and body sizes from its kind
 * and type when it is constructed.
 */
using System.Collections.Generic;
using System.Xml;
using SnakeBalls;
using UnityEngine;
using System;

public class SkinConfig
{
	static SkinConfig instance;

    //皮肤信息列表
    public List<SkinInfo> Infos;
    //皮肤信息列表

	private SkinConfig ()
	{
        Infos = new List<SkinInfo>();
        LoadSkinInfo();
    }

	/// <summary>
	/// The first read constructs the config, which parses the XML; later reads return that same
	/// object.
	/// </summary>
	public static SkinConfig Instance 
	{
		get 
		{
			if (instance == null) 
			{
				instance = new SkinConfig ();		
			}
			return instance;
		}
	}

    //读取皮肤信息
    public void LoadSkinInfo()
    {
        Debug.Log("加载信息");
        XmlDocument doc = new XmlDocument();

        // The path is relative to a Resources folder and has no file extension.
        TextAsset xmlString = Resources.Load("Skin/SkinInfo") as TextAsset;

        doc.LoadXml(xmlString.text);

        XmlElement root = doc.DocumentElement;
        // Selects every Skins element under the root, but the break at the end of the first pass
        // means only the first one is read.
        XmlNodeList nodes = root.SelectNodes("/SkinInfo/Skins");
        foreach (XmlElement coordinateElem in nodes)
        {
            XmlNodeList xnl = coordinateElem.ChildNodes;
            // Every child must be an element: foreach casts each node to XmlElement, so a comment
            // node here throws InvalidCastException.
            foreach (XmlElement xn in xnl)
            {
                int skinIndex = int.Parse(xn.GetAttribute("SkinIndex"));
                int skinPrice = int.Parse(xn.GetAttribute("SkinPrice"));
                string skinDes = xn.GetAttribute("SkinDescribe");
                // Enum.Parse matches the attribute text against member names case-sensitively; an
                // unknown name throws ArgumentException.
                SkinGetWay skinGetWay = (SkinGetWay)Enum.Parse(typeof(SkinGetWay), xn.GetAttribute("SkinGetWay"));
                SkinKind skinKind = (SkinKind)Enum.Parse(typeof(SkinKind), xn.GetAttribute("SkinKind"));
                SkinType skinType = (SkinType)Enum.Parse(typeof(SkinType), xn.GetAttribute("SkinType"));
                int bodyElementCount = int.Parse(xn.GetAttribute("BodyElementCount"));

                SkinInfo info = new SkinInfo(skinIndex, skinPrice, skinDes, skinGetWay, skinKind, bodyElementCount, skinType);
                Infos.Add(info);
            }
            break;
        }
    }
    //读取皮肤信息
}

//皮肤信息
public class SkinInfo
{
    /// <summary>
    /// LoadGameConfig sets this to 0.4, or to 0.55 for Same-kind skins.
    /// </summary>
    public float Spacing;
    public SkinInfo(
        int skinIndex,
        int skinPrice,
        string skinDes,
        SkinGetWay skinGetWay,
        SkinKind skinKind,
        int elementCount,
        SkinType skinType)
    {
        this.skinIndex = skinIndex;
        this.skinPrice = skinPrice;
        this.skinDes = skinDes;
        this.skinGetWay = skinGetWay;
        this.skinKind = skinKind;
        this.bodyElementCount = elementCount;
        this.skinType = skinType;

        // Runs last so skinKind, skinType and bodyElementCount are already assigned when the sizes
        // are derived.
        LoadGameConfig();
    }

    //皮肤
    public int skinPrice { get; private set; }
    //皮肤
    //皮肤编号
    public int skinIndex { get; private set; }
    //皮肤编号
    //皮肤描述
    public string skinDes { get; private set; }
    //皮肤描述
    //皮肤是否为禁用
    public bool isLocked { get { return PrefData.IsLockedSkin(skinIndex); } }
    //皮肤是否为禁用
    //皮肤获取方式
    public SkinGetWay skinGetWay { get; private set; }
    //皮肤获取方式
    //皮肤的种类
    public SkinKind skinKind { get; private set; }
    //皮肤的种类
    //带身体的衣服的元素个数
    public int bodyElementCount { get; private set; }
    //带身体的衣服的元素个数
    //皮肤类型
    public SkinType skinType { get; private set; }
    //皮肤类型

    //头部大小
    public Vector2 HeadSizeDelta { get; private set; }
    //头部大小
    //身体大小
    public Vector2 BodySizeDelta { get; private set; }
    //身体大小

    //读取游戏设计的配置
    public void LoadGameConfig()
    {
        // These defaults stand for any kind the switch doesn't list, and no case changes
        // BodySizeDelta from 70×70.
        Spacing = 0.4f;
        HeadSizeDelta = new Vector2(70, 70);
        BodySizeDelta = new Vector2(70, 70);
        //皮肤信息初始化
        switch (skinKind)
        {
            //同体衣服初始化
            case SkinKind.Same:
                Spacing = 0.55f;
                HeadSizeDelta = new Vector2(70, 70);
                break;
            //同体衣服初始化
            //头部身体需要加大
            case SkinKind.HeadBigger:
            // Both head-bigger kinds share one table of head sizes by skin type; an unlisted type
            // gets 157×115.
            case SkinKind.HeadBiggerAndTail:
                switch (skinType)
                {
                    case SkinType.BFX:
                        HeadSizeDelta = new Vector2(145.1f, 94.3f);
                        break;
                    case SkinType.CR:
                        HeadSizeDelta = new Vector2(145.6f, 81.6f);
                        break;
                    case SkinType.GTX:
                        HeadSizeDelta = new Vector2(154.6f, 81.9f);
                        break;
                    case SkinType.MLA:
                        HeadSizeDelta = new Vector2(185.6f, 101.5f);
                        break;
                    case SkinType.SDX:
                        HeadSizeDelta = new Vector2(145.1f, 81.9f);
                        break;
                    case SkinType.YYT1:
                        HeadSizeDelta = new Vector2(137.3f, 118.5f);
                        break;
                    case SkinType.YYT2:
                        HeadSizeDelta = new Vector2(137.3f, 127);
                        break;
                    case SkinType.ZZX:
                        HeadSizeDelta = new Vector2(145.1f, 91.9f);
                        break;
                    default:
                        HeadSizeDelta = new Vector2(157, 115);
                        break;
                }
                break;
            //头部身体需要加大
            //头部身体大小一致
            case SkinKind.HeadBodySame:
                //默认90*90
                if (bodyElementCount != 9)
                {
                    // Any element count other than 9 gives a 90×90 head; with exactly 9 the head
                    // is 70×70, widened to 77.8 for XK or 72 for XAX.
                    HeadSizeDelta = new Vector2(90, 90);
                }
                else//70*70
                {
                    HeadSizeDelta = new Vector2(70, 70);
                    if(skinType == SkinType.XK)
                    {
                        HeadSizeDelta = new Vector2(77.8f, 70);
                    }else if(skinType == SkinType.XAX)
                    {
                        HeadSizeDelta = new Vector2(72f, 70f);
                    }
                }
                break;
                //头部身体大小一致
        }
        //皮肤信息初始化
    }
}
