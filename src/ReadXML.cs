using System;
using System.Xml.Linq;
using System.Collections.Generic;
using UnityEngine;
using System.Reflection;
using System.Globalization;

//xml 数据格式 <Root><Element Obj01="" Obj02=""/><Element Obj01="" Obj02=""/></Root>
//接收类 class objTestData{public int fid1 ; public string fid2 ; }
//读取、解析数据，并以List类型返回
public static class ReadXML<T> where T : class {
    /// <summary>
    /// Static fields exist once per closed type T, so calls for the same T share this state.
    /// </summary>
    private static string path;
    private static T target;
	
	static ReadXML () {
	}
    
    #region Private Function
    private static void SetXmlPath (string p) {
        path = p;
    }
    /// <summary>
    /// 通过XML的路径在解析类中
    /// </summary>
    /// <returns>The XML.</returns>
    private static XElement LoadXML(){
        if (path == null)
         {
            return null;
        }
        // The path is relative to a Resources folder and has no file extension. A missing asset
        // makes textAsset null.
        TextAsset textAsset = (TextAsset)Resources.Load(path);

        XElement xml = XElement.Parse(textAsset.text);
        return xml;
    }
    /// <summary>
    /// 创建初始化
    /// </summary>
	private static void CreateInitiate(){
		Type type = typeof(T);
		// T must have a public parameterless constructor.
		ConstructorInfo cinfo = type.GetConstructor(new Type[0]);
        target = cinfo.Invoke(null) as T;	
	}

    /// <summary>
    /// 获取一组XML数据的包
    /// </summary>
    /// <returns>数据列表，如[ClassSystemXml, ClassSystemXml]</returns>
    /// <param name="path">XML的路径</param>
    public static List<T> ReadElements (string path) {
        SetXmlPath (path);
        List<T> resultList = new List<T> ();
        XElement xml = LoadXML();
        // Each direct child of the root becomes one T; only attributes are read, and nested
        // elements are ignored.
        foreach (XElement items in xml.Elements()) {
            resultList.Add (ReadElement (items));
        }
        return resultList;
    }

    /// <summary>
    /// 获取一个XML数据的包
    /// </summary>
    /// <returns>数据，如ClassSystemXml</returns>
    /// <param name="xml">字符串</param>
	private static T ReadElement(XElement xml) {
        // A fresh object is built per element so that list entries are distinct instances.
        if (target != null)
        {
            target = null;
        }
        CreateInitiate ();

        Type type = target.GetType();
        // Only public fields are filled. Attribute names must match field names exactly, and
        // missing attributes leave the default value.
        FieldInfo[] variousFields = type.GetFields();
        string fieldName = string.Empty;
        foreach (FieldInfo item in variousFields) {
            fieldName = item.Name;
           
            if (xml.Attribute(fieldName) != null) {    
                // Convert.ChangeType uses the invariant culture, so "1.5" parses the same on every
                // device. Bad text throws FormatException.
                item.SetValue(target, Convert.ChangeType(xml.Attribute(fieldName).Value.ToString() ,item.FieldType, CultureInfo.InvariantCulture));
            }
        }
        return target;
	}
	#endregion
}
