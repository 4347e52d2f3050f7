/*
 * Plain data models: a base with text, number and Vector3 properties, a subclass adding a list and
 * an int-keyed dictionary of SimpleClassObject, a four-property SampleObject, and Obdenix, whose
 * values come only from its constructor.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.RenleRa.JsonDotNetUnity.TestCases.TestModels
{
    public class SampleBase
    {
        public string TextValue { get; set; }
        public int NumberValue { get; set; }
        public Vector3 VectorValue { get; set; }
    }

    public class SampleChild : SampleBase
    {
        public List<SimpleClassObject> ObjectList { get; set; }
        public Dictionary<int, SimpleClassObject> ObjectDictionary { get; set; }
    }
}

public class SampleObject
{
    public string StringProperty { get; set; }
    public float FloatProperty { get; set; }
    public Guid GuidProperty { get; set; }
    public Vector3 VectorProperty { get; set; }
}

public class Obdenix
{
    public Obdenix()
    {
        this.Name = "Jordan Miles";
        this.Age = 34;
        this.Url = "http://www.jordanmiles.example";
    }

    /// <summary>
    /// Private setters let outside code read these values but only this class assign them.
    /// </summary>
    public string Name { get; private set; }
    public int Age { get; private set; }
    public string Url { get; private set; }
}
