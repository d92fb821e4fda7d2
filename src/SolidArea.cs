using Microsoft.Xna.Framework;

namespace BouncyCatIsBouncy
{
	static class SolidArea
	{
		public static PhysicsBody Create(Physics simulator, OBB box)
		{
			PhysicsBody body = new PhysicsBody();
			body.Position = box.Center;

			// The geom attaches itself to the body in its constructor, so the unused instance is
			// intentional. The OBB is boxed, so later changes to the caller's copy do not reach
			// it.
			new PhysicsGeom(body, box);
			simulator.Add(body);

			return body;
		}

		public static PhysicsBody Create(Physics simulator, RadialBB circle)
		{
			PhysicsBody body = new PhysicsBody();
			body.Position = circle.Center;

			new PhysicsGeom(body, circle);
			simulator.Add(body);

			return body;
		}
	}
}
