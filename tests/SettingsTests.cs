/*
 * Checks the settings scene: opening it from the menu shows the stored values on its toggles and
 * sliders, accept writes them and returns to level 0, and storno returns without writing, which
 * the last test checks through FileController.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SettingsTests : Play
{
	/// <summary>
	/// Turns each scene object with a Toggle into name=True/False and each one with a Slider into
	/// name=value, in Scene.objects order, and drops objects that have neither.
	/// </summary>
	private static string[] shown()
	{
		return Scene.objects.Select(o => o.GetComponent<Toggle>() != null ? o.name + "=" + o.GetComponent<Toggle>().isOn
			: o.GetComponent<Slider>() != null ? o.name + "=" + o.GetComponent<Slider>().value : null).Where(s => s != null).ToArray();
	}

	[Fact]
	public void OpeningShowsTheDefaultsTheFirstTime()
	{
		run("click", "settings");
		Assert.Equal(new[] { "map=True", "north=True", "key=False", "portal=False", "gold=False", "particlesSystemToggle=True",
			"rotation=90", "movement=3.5", "torchRange=7" }, shown());
	}

	[Fact]
	public void AcceptSavesAllNineValuesAndReturnsToTheMenu()
	{
		run("click", "settings");
		string[][] changes = { new[] { "map", "false" }, new[] { "north", "false" }, new[] { "key", "true" }, new[] { "portal", "true" },
			new[] { "gold", "true" }, new[] { "particlesSystemToggle", "false" }, new[] { "rotation", "120" }, new[] { "movement", "5" }, new[] { "torchRange", "3" } };
		foreach (string[] c in changes) run("set", c[0], c[1]);
		run("click", "accept");
		Assert.Equal(0, Application.loadedLevel);
		// Reopening the scene reads the saved values back, showing that all nine changes were
		// stored.
		run("click", "settings");
		Assert.Equal(new[] { "map=False", "north=False", "key=True", "portal=True", "gold=True", "particlesSystemToggle=False",
			"rotation=120", "movement=5", "torchRange=3" }, shown());
	}

	[Fact]
	public void CancelReturnsWithoutSaving()
	{
		run("click", "settings");
		run("set", "gold", "true");
		run("set", "movement", "6");
		run("click", "storno");
		Assert.Equal(0, Application.loadedLevel);
		// Fresh loads still give the defaults, false gold and 3.5 movement, so nothing was
		// written.
		Assert.False(new FileController().loadPlayerSettings().getGold());
		Assert.Equal(3.5f, new FileController().loadPlayerSettings().getMovement());
	}
}
