using System;
using System.Xml.Serialization;
//这样写会带来反射的性能影响，对某些确定的结构
//可用HowinXMLItemInfo为基类继承实现一份改写为用明细来赋值，以实现反射优化
[XmlRoot("item")]
[Serializable]
public class DortanorXMLItemInfo
{

}
