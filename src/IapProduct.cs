/*
 * Holds one in-app product row, parsed from six tab-separated columns.
 */
using System;
using System.Globalization;
using ZendaRa;

public class IapProduct : ZendaRaObject
{
    public string Id;
    public string IapKey;
    public float Price;
    public string PriceTag;
    private ZendaRaObjectType _ObjectType;
    public override ZendaRaObjectType ObjectType
    {
        get { return _ObjectType; }
    }
    public string ObjectId;
    public IapProduct()
    {

    }
    public IapProduct(string line)
    {
        string[] strArray = line.Split('\t');

        this.Id = strArray[0];
        this.IapKey = strArray[1];
        this.Price = float.Parse(strArray[2], CultureInfo.InvariantCulture);
        this.PriceTag = strArray[3];
        // The object type column is parsed as a float, truncated to int and cast to the enum, so
        // "3.0" and "3" both give value 3.
        this._ObjectType = (ZendaRaObjectType)(int)float.Parse(strArray[4], CultureInfo.InvariantCulture);
        this.ObjectId = strArray[5];
    }

}
