// Stand-in for the RAIN AI plug-in: an agent's rig with a keyed working memory and named sensors.
// It runs no behaviour tree, so an agent does not move by itself.
using System.Collections.Generic;
using UnityEngine;
using RAIN.Action;
using RAIN.Perception;
using RAIN.Sensors.Proximity;

namespace RAIN.Core
{
	public class AIRig : MonoBehaviour
	{
		public string[] sensors;
		public AI AI = new AI();

		void Awake()
		{
			if (sensors != null)
				foreach (string name in sensors)
					AI.Senses.AddSensor(new Sensor(name));
		}
	}

	public class AI
	{
		public bool IsActive = true;
		public WorkingMemory WorkingMemory = new WorkingMemory();
		public Senses Senses = new Senses();
	}
}

namespace RAIN.Action
{
	/// <summary>
	/// The values the agent's actions read, by key.
	/// </summary>
	public class WorkingMemory
	{
		readonly Dictionary<string, object> items = new Dictionary<string, object>();

		public void SetItem<T>(string key, T value)
		{
			items[key] = value;
		}

		public T GetItem<T>(string key)
		{
			object value;
			return items.TryGetValue(key, out value) && value is T ? (T)value : default(T);
		}
	}
}

namespace RAIN.Perception
{
	public class Senses
	{
		readonly List<Sensor> sensors = new List<Sensor>();

		public void AddSensor(Sensor sensor)
		{
			sensors.Add(sensor);
		}

		public Sensor GetSensor(string name)
		{
			return sensors.Find(sensor => sensor.SensorName == name);
		}
	}
}

namespace RAIN.Sensors.Proximity
{
	public class Sensor
	{
		public string SensorName;
		public bool IsActive = true;

		public Sensor(string name)
		{
			SensorName = name;
		}
	}
}
