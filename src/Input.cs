/*
 * Maps each member of an enum to up to two keys and two mouse buttons, and answers whether an
 * activity is held, free, or was just released. Update must run once per frame before any query.
 * It shifts the current keyboard and mouse snapshots into the previous slots, reads new ones, and
 * turns the scroll wheel change into a delta so wheel movement can count as a button. Bindings
 * live in BindingData's parallel arrays, indexed by the enum value.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace BouncyCatIsBouncy
{
	class Input<EnumType>
	{
		KeyboardState m_currentKeyState;
		KeyboardState m_lastKeyState;

		MouseState m_lastMouseState;
		MouseState m_currentMouseState;

		BindingData m_bindings;

		int m_wheelDelta;

		struct MouseBind
		{
			public MouseButton Primary;
			public MouseButton Secondary;

			public MouseBind(MouseButton primary, MouseButton secondary)
			{
				Primary = primary;
				Secondary = secondary;
			}
		}

		struct KeyBind
		{
			public Keys Primary;
			public Keys Secondary;

			public KeyBind(Keys primary, Keys secondary)
			{
				Primary = primary;
				Secondary = secondary;
			}
		}

		/// <summary>
		/// There is one slot per enum member, so an index is valid only from 0 to the member count
		/// minus one. Unbound slots keep the default Keys or MouseButton value.
		/// </summary>
		struct BindingData
		{
			Keys[] m_keysPrimary;
			Keys[] m_keysSecondary;

			MouseButton[] m_mousePrimary;
			MouseButton[] m_mouseSecondary;

			public BindingData(int length)
			{
				m_keysPrimary = new Keys[length];
				m_keysSecondary = new Keys[length];

				m_mousePrimary = new MouseButton[length];
				m_mouseSecondary = new MouseButton[length];
			}
			
			public void AddPrimaryKeyBinding(Keys key, int index)
			{
				m_keysPrimary[index] = key;
			}

			public void AddSecondaryKeyBinding(Keys key, int index)
			{
				m_keysSecondary[index] = key;
			}

			public KeyBind GetKeyBindsFromIndex(int index)
			{
				return new KeyBind(m_keysPrimary[index], m_keysSecondary[index]);
			}

			public void AddPrimaryMouseBinding(MouseButton button, int index)
			{
				m_mousePrimary[index] = button;
			}

			public void AddSecondaryMouseBinding(MouseButton button, int index)
			{
				m_mouseSecondary[index] = button;
			}

			public MouseBind GetMouseBindsFromIndex(int index)
			{
				return new MouseBind(m_mousePrimary[index], m_mouseSecondary[index]);
			}
		}

		public Input()
		{
			Type enums = typeof(EnumType);

			// This is checked at run time because the generic parameter has no constraint. A
			// non-enum or empty enum fails here rather than at the first lookup.
			if(!enums.IsEnum)
				throw new ArgumentException("Type must be an enum", "EnumType");

			Array enumArray = Enum.GetValues(enums);

			if(enumArray.Length == 0)
				throw new ArgumentException("Enum must have at least one entry", "EnumType");

			m_bindings = new BindingData(enumArray.Length);
		}

		public void AddBinding(Keys key, EnumType activity, BindingType type)
		{
			// For an int-based enum, GetHashCode yields the underlying value, which becomes the
			// array index. Enum values must therefore run from 0 to n-1 with no gaps, and an
			// out-of-range value throws. Binding the same activity and slot again overwrites the
			// earlier binding.
			int index = activity.GetHashCode();
			switch(type)
			{
				case BindingType.Primary:
					m_bindings.AddPrimaryKeyBinding(key, index);
					break;

				case BindingType.Secondary:
					m_bindings.AddSecondaryKeyBinding(key, index);
					break;
			}
		}

		public void AddBinding(MouseButton button, EnumType activity, BindingType type)
		{
			int index = activity.GetHashCode();
			switch(type)
			{
				case BindingType.Primary:
					m_bindings.AddPrimaryMouseBinding(button, index);
					break;

				case BindingType.Secondary:
					m_bindings.AddSecondaryMouseBinding(button, index);
					break;
			}
		}

		bool AreKeyBindsDown(EnumType activity)
		{
			KeyBind keys = m_bindings.GetKeyBindsFromIndex(activity.GetHashCode());
			return m_currentKeyState.IsKeyDown(keys.Primary) || m_currentKeyState.IsKeyDown(keys.Secondary);
		}

		bool AreMouseBindsDown(EnumType activity)
		{
			MouseBind mouse = m_bindings.GetMouseBindsFromIndex(activity.GetHashCode());
			return m_currentMouseState.IsButtonDown(mouse.Primary, m_wheelDelta) || m_currentMouseState.IsButtonDown(mouse.Secondary, m_wheelDelta);
		}

		public bool IsActivityDown(EnumType activity)
		{
			return AreKeyBindsDown(activity) || AreMouseBindsDown(activity);
		}

		bool AreKeyBindsUp(EnumType activity)
		{
			KeyBind keys = m_bindings.GetKeyBindsFromIndex(activity.GetHashCode());
			// Both keys must be up, so this is the exact negation of AreKeyBindsDown.
			return m_currentKeyState.IsKeyUp(keys.Primary) && m_currentKeyState.IsKeyUp(keys.Secondary);
		}

		bool AreMouseBindsUp(EnumType activity)
		{
			MouseBind mouse = m_bindings.GetMouseBindsFromIndex(activity.GetHashCode());
			return m_currentMouseState.IsButtonUp(mouse.Primary, m_wheelDelta) && m_currentMouseState.IsButtonUp(mouse.Secondary, m_wheelDelta);
		}


		public bool IsActivityUp(EnumType activity)
		{
			return AreKeyBindsUp(activity) && AreMouseBindsUp(activity);
		}

		bool IsKeyPressed(Keys key)
		{
			// A press counts on release: the key was down in the previous snapshot and is up in
			// the current one.
			return m_currentKeyState.IsKeyUp(key) && m_lastKeyState.IsKeyDown(key);
		}

		bool AreKeyBindsPressed(EnumType activity)
		{
			KeyBind keys = m_bindings.GetKeyBindsFromIndex(activity.GetHashCode());
			return IsKeyPressed(keys.Primary) || IsKeyPressed(keys.Secondary);
		}

		bool IsMousePressed(MouseButton mouse)
		{
			return m_currentMouseState.IsButtonUp(mouse, m_wheelDelta) && m_lastMouseState.IsButtonDown(mouse, m_wheelDelta);
		}


		bool AreMouseBindsPressed(EnumType activity)
		{
			MouseBind mouse = m_bindings.GetMouseBindsFromIndex(activity.GetHashCode());
			return IsMousePressed(mouse.Primary) || IsMousePressed(mouse.Secondary);
		}

		// Down prior frame, up now.
		public bool IsActivityPressed(EnumType activity)
		{
			return AreKeyBindsPressed(activity) || AreMouseBindsPressed(activity);
		}

		public Vector2 Cursor2DLocation
		{
			get { return new Vector2(m_currentMouseState.X, m_currentMouseState.Y); }
		}

		public void Update()
		{
			m_lastKeyState = m_currentKeyState;
			m_lastMouseState = m_currentMouseState;

			m_currentKeyState = Keyboard.GetState();
			m_currentMouseState = Mouse.GetState();

			// The delta is positive when the wheel moved up since the last Update and negative
			// when it moved down. For example, 240 then 120 gives -120, which reads as ScrollDown
			// held.
			m_wheelDelta = m_currentMouseState.ScrollWheelValue - m_lastMouseState.ScrollWheelValue;
		}
	}
	
	/// <summary>
	/// Lets scroll directions be queried like buttons. ScrollDown is down only for a negative
	/// delta, ScrollUp only for a positive one, and any unlisted value counts as up.
	/// </summary>
	static class InputExtensions
	{
		public static bool IsButtonUp(this MouseState state, MouseButton button, int scrollDelta)
		{
			switch(button)
			{
				case MouseButton.LeftButton:
					return state.LeftButton == ButtonState.Released;

				case MouseButton.RightButton:
					return state.RightButton == ButtonState.Released;

				case MouseButton.MiddleButton:
					return state.MiddleButton == ButtonState.Released;

				case MouseButton.Button4:
					return state.XButton1 == ButtonState.Released;

				case MouseButton.Button5:
					return state.XButton2 == ButtonState.Released;

				case MouseButton.ScrollDown:
					return scrollDelta >= 0;

				case MouseButton.ScrollUp:
					return scrollDelta <= 0;

				default:
					return true;
			}
		}

		public static bool IsButtonDown(this MouseState state, MouseButton button, int scrollDelta)
		{
			return !state.IsButtonUp(button, scrollDelta);
		}
	}
}
