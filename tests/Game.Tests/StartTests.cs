using System.Linq;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Game.Tests
{
    public class StartTests
    {
        [Fact]
        public void HostBootsTheFirstSceneAndRunsItsFrames()
        {
            Fresh.Boot();
            Host.Player.Wait(1f);
            Assert.Equal(0, Application.loadedLevel);
            Assert.Contains("UIManager/UIRoot", Host.Player.Show());
            Assert.True(Time.frameCount >= 30);
            Assert.False(Host.Player.Tap("NoSuchObject"));
            Assert.Empty(Engine.Errors);
        }
    }
}
