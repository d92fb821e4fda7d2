using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BouncyCatIsBouncy
{
	/// <summary>
	/// A texture drawn centred on Center. OnEnter fires once as the cursor moves onto it, OnClick
	/// when Launch is pressed while the cursor is over it.
	/// </summary>
	class Button
	{
		Texture2D m_texture;
		bool m_hovered;

		public event OnSelectedHandler OnClick;
		public event OnSelectedHandler OnEnter;

		public Vector2 Center { get; set; }

		public int Height
		{
			get { return m_texture.Height; }
		}

		public Button(Texture2D texture)
		{
			m_texture = texture;
		}

		public void Update(Input<Activity> input)
		{
			Vector2 cursor = input.Cursor2DLocation - Center;
			bool hovered = System.Math.Abs(cursor.X) <= m_texture.Width / 2f && System.Math.Abs(cursor.Y) <= m_texture.Height / 2f;

			if(hovered && !m_hovered && OnEnter != null)
				OnEnter();

			m_hovered = hovered;

			if(hovered && input.IsActivityPressed(Activity.Launch) && OnClick != null)
				OnClick();
		}

		public void Draw(SpriteBatch batch)
		{
			batch.Draw(m_texture, Center, null, Color.White, 0, new Vector2(m_texture.Width / 2f, m_texture.Height / 2f), 1, SpriteEffects.None, 0);
		}
	}
}
