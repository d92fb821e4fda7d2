/*
 * Interpolates a 2D path by keeping one XNA Curve per axis with keys at the same positions, so
 * Evaluate reads both at one time value; only the Y curve's PreLoop is set explicitly, to
 * Constant.
 */
using Microsoft.Xna.Framework;

namespace BouncyCatIsBouncy {
    class Curve2D {
        Curve m_xCurve = new Curve ();
        Curve m_yCurve = new Curve ();

        public Curve2D () {
            m_yCurve.PreLoop = CurveLoopType.Constant;
        }

        //position as in time
        public void AddPosition (float position, Vector2 value) {
            m_xCurve.Keys.Add (new CurveKey (position, value.X));
            m_yCurve.Keys.Add (new CurveKey (position, value.Y));
        }

        public Vector2 Evaluate (float position) {
            return new Vector2 (m_xCurve.Evaluate (position), m_yCurve.Evaluate (position));
        }
    }
}
