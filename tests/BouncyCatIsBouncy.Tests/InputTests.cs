using System;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace BouncyCatIsBouncy.Tests
{
    public class InputTests
    {
        enum NoActivities { }

        [Fact]
        public void ConstructorRefusesNonEnumsAndEmptyEnums()
        {
            Assert.Contains("must be an enum", Assert.Throws<ArgumentException>(() => new Input<int>()).Message);
            Assert.Contains("at least one entry", Assert.Throws<ArgumentException>(() => new Input<NoActivities>()).Message);
        }

        [Fact]
        public void WheelMovementCountsAsScrollButtons()
        {
            MouseState state = new MouseState();

            Assert.True(state.IsButtonDown(MouseButton.ScrollUp, 120));
            Assert.False(state.IsButtonDown(MouseButton.ScrollDown, 120));
            Assert.True(state.IsButtonDown(MouseButton.ScrollDown, -120));
            Assert.False(state.IsButtonDown(MouseButton.ScrollUp, -120));
            Assert.False(state.IsButtonDown(MouseButton.ScrollUp, 0) || state.IsButtonDown(MouseButton.ScrollDown, 0));
        }
    }
}
