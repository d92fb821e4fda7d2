/*
 * Checks that Input refuses activity types it cannot use, that a bound key reads as down from the
 * keyboard state it stores, and how MouseState turns wheel movement into scroll buttons.
 */
using System;
using System.Reflection;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace BouncyCatIsBouncy.Tests
{
    public class InputTests
    {
        /// <summary>
        /// An enum with no members, which Input must refuse.
        /// </summary>
        enum NoActivities { }

        [Fact]
        public void ConstructorRefusesNonEnumsAndEmptyEnums()
        {
            // Input<int> fails the first rule; the messages are matched only in part.
            Assert.Contains("must be an enum", Assert.Throws<ArgumentException>(() => new Input<int>()).Message);
            Assert.Contains("at least one entry", Assert.Throws<ArgumentException>(() => new Input<NoActivities>()).Message);
        }

        [Fact]
        public void HeldPrimaryKeyIsDownAndNotUp()
        {
            Input<Activity> input = new Input<Activity>();
            input.AddBinding(Keys.Left, Activity.Debug_Left, BindingType.Primary);
            // What Update reads from a keyboard on which Left is held.
            typeof(Input<Activity>).GetField("m_currentKeyState", BindingFlags.NonPublic | BindingFlags.Instance)
                .SetValue(input, new KeyboardState(Keys.Left));

            // No Update runs, so these reads see the state set above.
            Assert.True(input.IsActivityDown(Activity.Debug_Left));
            Assert.False(input.IsActivityUp(Activity.Debug_Left));
            // Debug_Right has no binding, so it reads as up.
            Assert.True(input.IsActivityUp(Activity.Debug_Right));
        }

        [Fact]
        public void WheelMovementCountsAsScrollButtons()
        {
            MouseState state = new MouseState();

            // The second argument is a wheel change: positive counts as ScrollUp, negative as
            // ScrollDown, zero as neither.
            Assert.True(state.IsButtonDown(MouseButton.ScrollUp, 120));
            Assert.False(state.IsButtonDown(MouseButton.ScrollDown, 120));
            Assert.True(state.IsButtonDown(MouseButton.ScrollDown, -120));
            Assert.False(state.IsButtonDown(MouseButton.ScrollUp, -120));
            Assert.False(state.IsButtonDown(MouseButton.ScrollUp, 0) || state.IsButtonDown(MouseButton.ScrollDown, 0));
        }
    }
}
