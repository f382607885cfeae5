/*
 * A single food tap on a new game shows 1 food and a floating +1.
 */
using Xunit;

public class LaunchSmoke
{
	[Fact]
	public void TappingFoodRaisesItAndFloatsAPlusOne()
	{
		var t = new TestGame();
		var shown = t.Run("increment food");
		Assert.Contains("ResourceFoodValue: 1", shown);
		Assert.Contains(shown, s => s.StartsWith("PlusesMenu/") && s.EndsWith(": +1"));
	}
}
