/*
 * Runs both JSON samples and checks the log: the third-last entry is "4" and the last is "Simple
 * Object".
 */
using UnityEngine;
using Xunit;

public class SampleTests
{
	[Fact]
	public void JsonSamplesRoundTripTheModel()
	{
		Session.Start();
		Session.Do("run RenleRa.Json.Examples.JNSimpleObjectSample Sample", "run RenleRa.Json.Examples.JNBsonSample Sample");
		Assert.Equal("4", EngineHost.Log[EngineHost.Log.Count - 3]);
		Assert.Equal("Simple Object", EngineHost.Log[EngineHost.Log.Count - 1]);
		Session.NoErrors();
	}
}
