/*
 * Builds the skin list from the SkinInfo XML resource, cloning the template once per skin entry,
 * placing the clones in a row under this object and keeping their Skin components.
 */
using System;
using System.Xml;
using UnityEngine;

public class SkinList : MonoBehaviour
{
	public GameObject SkinObj; //皮肤的模板对象
	private int SkinCount;  //皮肤总数
	public Skin[] Skins; //皮肤容器


	//读取皮肤信息
	public void ReadSkinInfo()
    {
		XmlDocument doc = new XmlDocument();
		doc.XmlResolver = null;
		TextAsset txt = (TextAsset)Resources.Load("Skin/SkinInfo");
		doc.LoadXml(txt.text);
		XmlElement SkinInfo = doc.DocumentElement;
		XmlNodeList nodeList = SkinInfo.SelectNodes("/SkinInfo/Skins");
	
		foreach (XmlElement node in nodeList)
		{
			//读取皮肤总数
			SkinCount = Int32.Parse(node.GetAttribute("SkinCount"));
			// The array size comes from the SkinCount attribute, so more child entries than that
			// throws an index error.
			Skins = new Skin[SkinCount];

			//读取皮肤信息
			int index = 0;
			foreach (XmlElement skinNode in node.ChildNodes)
			{
				string skinIndex = skinNode.GetAttribute("SkinIndex");
				int skinPrice = Int32.Parse(skinNode.GetAttribute("SkinPrice"));
				string skinDescribe = skinNode.GetAttribute("Describe");
				string BoughtWay = skinNode.GetAttribute("BoughtWay");
				GameObject skin = Instantiate(SkinObj);
                skin.transform.SetParent(transform);
				// Skins sit 150 units apart starting at -1100; the third (index 2) lands at -800.
				skin.transform.localPosition = new Vector3(-1100 + index * 150, 0, 0);
				skin.transform.localScale = new Vector3(1, 1, 1);
				Skins[index] = skin.GetComponent<Skin>();
				Skins[index].Init(skinIndex, skinPrice, skinDescribe,BoughtWay);
				index++;
			}
			// Only the first Skins node is read.
			break;
		}
	}
}
