/*
 * Checks that booting reaches the main menu with the loading panel closed, in the UI scene,
 * without exceptions.
 */
using UnityEngine;
using Xunit;

public class BootTests : GameTest
{
	[Fact]
	public void BootOpensTheMainMenuAndClosesTheLoadingScreen()
	{
		Boot();
		Assert.NotNull(Panel("PanelMain(Clone)"));
		Assert.Null(Panel("PanelLoading(Clone)"));
		Assert.Equal("UI", PlayerLoop.SceneName);
		Assert.Empty(PlayerLoop.Exceptions);
	}
}
