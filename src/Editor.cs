/*
 * Level editor that keeps lists of oriented boxes and circles and saves or loads them as
 * LevelData.xml. Input lets the user create, select, drag, rotate, resize and delete the shapes.
 * Each Update moves a small cursor circle to the pointer, and unless a drag is under way it
 * handles commands and picks the shape under the cursor. It then moves any dragged shape. Edits
 * set m_needsSync, and at the end of Update SyncWithSimulator rebuilds the secondary physics
 * bodies from the lists. It also adds screen-bounding walls, which then live in the box list and
 * are saved with the level.
 */
using Microsoft.Xna.Framework.Graphics;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using System.IO;
using System.Xml;

using System.Xml.Serialization;
using Microsoft.Xna.Framework.Content.Pipeline.Serialization.Intermediate;
using SerializedData;
using BouncyCatIsBouncy.Debugging;

namespace BouncyCatIsBouncy
{
    internal class Editor
    {
        /// <summary>
        /// Chooses which box side a resize changes; circles ignore it.
        /// </summary>
        private enum Direction
        {
            Height,
            Width
        }

        private List<OBB> m_obbs = new List<OBB>();
        private List<RadialBB> m_rbbs = new List<RadialBB>();
        private SpriteBatch m_batch = null;
        private Input<Activity> m_input = null;
        private Physics m_simulator = null;
        /// <summary>
        /// Small circle that follows the pointer each Update and is tested against every shape to
        /// pick the selection.
        /// </summary>
        private RadialBB m_cursor = new RadialBB(3);
        /// <summary>
        /// Index into m_obbs of the selected box, or -1 for none. At most one of the two selection
        /// indices is set at a time.
        /// </summary>
        private int m_selectedOBB = -1;
        private int m_selectedRBB = -1;
        /// <summary>
        /// Starts true so the first Update builds the physics bodies.
        /// </summary>
        private bool m_needsSync = true;
        /// <summary>
        /// Offset from the pointer to the dragged shape's centre, taken when a drag starts. It
        /// keeps the shape where it was under the pointer instead of snapping its centre to it.
        /// </summary>
        private Vector2 m_offset;
        /// <summary>
        /// True while a drag is under way; it freezes the selection and blocks all other editor
        /// commands.
        /// </summary>
        private bool m_isInteracting = false; 

        public Editor(Physics simulator, SpriteBatch batch, Input<Activity> input)
        {
            m_simulator = simulator;
            m_batch = batch;
            m_input = input;
        }
        
        /// <summary>
        /// Copies the given shapes into the editor; either list may be null. Their bodies are
        /// created on the first sync.
        /// </summary>
        public Editor(Physics simulator, SpriteBatch batch , Input<Activity> input, List<OBB> existingOBBs, List<RadialBB> existingRBBs) : this(simulator, batch, input)
        {
            if (existingOBBs != null)
                m_obbs.AddRange(existingOBBs);
            if (existingRBBs != null)
                m_rbbs.AddRange(existingRBBs);
        }

        // Sets m_selectedOBB or m_selectedRBB to a valid index if m_cursor collides
        // with an OBB or RBB
        // Does nothing if m_cursor is not colliding with an OBB or RBB
        private void FindSelectedBB()
        {
            // Both indices are cleared first, so a miss leaves nothing selected. Boxes are tried
            // before circles, and the first hit wins.
            m_selectedOBB = m_selectedRBB = -1;
            
            for (int i = 0; i < m_obbs.Count; i++)
            {
                OBB obb = m_obbs[i];

                CollisionInfo info = obb.Collides(m_cursor);
                if (info.Collides)
                {
                    m_selectedOBB = i;
                    return;
                }
            }

            for (int i = 0; i < m_rbbs.Count; i++)
            {
                if (m_rbbs[i].Collides(m_cursor).Collides)
                {
                    m_selectedRBB = i;
                    return;
                }
            }
        }

        private void Save()
        {
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            // Each shape is written as solid with an empty Sound and Special left unset; Level
            // treats an empty Sound as no sound.
            LevelData data = new LevelData
            {
                OBBs = new List<OBBData>(),
                RBBs = new List<RadialBBData>()
            };


            // Copy Data into Save Structure
            foreach (OBB obb in m_obbs)
            {
                data.OBBs.Add(new OBBData
                {
                    Width = obb.Width,
                    Height = obb.Height,
                    Center = obb.Center,
                    Rotation = obb.Rotation,
                    Sound = "",
                    Solid = true
                });
            }

            foreach (RadialBB rbb in m_rbbs)
            {
                data.RBBs.Add(new RadialBBData
                {
                    Radius = rbb.Radius,
                    Center = rbb.Center,
                    Sound = "",
                    Solid = true
                });
            }

            // Writes LevelData.xml in the working directory, replacing any earlier file. The
            // bounding walls are in m_obbs, so they are saved too.
            using (XmlWriter writer = XmlWriter.Create("LevelData.xml", settings))
                IntermediateSerializer.Serialize(writer, data, null);
            
        }

        private void Load()
        {
            // Reads the file Save writes and replaces both lists wholesale.
            using (XmlReader reader = XmlReader.Create("LevelData.xml"))
            {
                LevelData data = IntermediateSerializer.Deserialize<LevelData>(reader, null);
                
                m_obbs.Clear();
                foreach (OBBData obbData in data.OBBs)
                {
                    m_obbs.Add(new OBB(obbData.Width, obbData.Height, obbData.Rotation, obbData.Center));
                }

                m_rbbs.Clear();
                foreach (RadialBBData rbbData in data.RBBs)
                {
                    m_rbbs.Add(new RadialBB(rbbData.Radius, rbbData.Center));
                }

                // The old indices mean nothing in the new lists; FindSelectedBB sets them again.
                m_selectedOBB = m_selectedRBB = -1;

                // The rebuilt lists get their physics bodies at the end of this Update.
                m_needsSync = true;
            }
        }

        /// <summary>
        /// Adds a box only when no existing one matches all four values exactly. Repeated syncs, or
        /// a loaded level that already holds the walls, therefore do not stack duplicates.
        /// </summary>
        private void CreateWallIfNotExists(float width, float height, float rotation, Vector2 center)
        {
            bool hasOBB = false;
            foreach (OBB obb in m_obbs)
            {
                if (obb.Height == height && obb.Width == width && obb.Rotation == rotation && obb.Center == center)
                {
                    hasOBB = true;
                    break;
                }
            }

            if (!hasOBB)
            {
                OBB obb = new OBB(width, height, rotation, center);
                // A new wall gets its body here because the sync loop before this call did not see
                // it; later syncs create it through m_obbs.
                SolidArea.Create(m_simulator, obb); 
                m_obbs.Add(obb);
            }
        }
        
        // Places walls that bound the screen
        private void CreateBoundingWalls()
        {
            // Each wall is 30 thick and centred 15 past a screen edge, so its inner face lies on
            // the edge. The left wall spans x from -30 to 0.
            CreateWallIfNotExists(30, ScreenSize.Height, 0, new Vector2(-15, ScreenSize.HalfHeight)); 
            CreateWallIfNotExists(30, ScreenSize.Height, 0, new Vector2(ScreenSize.Width + 15, ScreenSize.HalfHeight));
            CreateWallIfNotExists(ScreenSize.Width , 30, 0, new Vector2(ScreenSize.HalfWidth, ScreenSize.Height + 15));
            CreateWallIfNotExists(ScreenSize.Width, 30, 0, new Vector2(ScreenSize.HalfWidth, -15));
        }
        public void SyncWithSimulator()
        {
            // Drops every secondary body but keeps the primary, then recreates one body per shape.
            // Walls come last, so a wall already in the list is not added twice.
            m_simulator.ClearAllSecondaries();

            foreach (OBB obb in m_obbs)
            {
                SolidArea.Create(m_simulator, obb);
            }

            foreach (RadialBB rbb in m_rbbs)
            {
                SolidArea.Create(m_simulator, rbb);
            }

            CreateBoundingWalls();
            m_needsSync = false;
        }

        /// <summary>
        /// Step for each Update while a rotate key is held: 0.025, or 0.0025 with the fine modifier
        /// down.
        /// </summary>
        private float GetRotationAmount()
        {
            if (m_input.IsActivityDown(Activity.Editor_FineChange))
                return 0.0025f;

            return 0.025f;
        }

        /// <summary>
        /// Size step for each Update: 5, or 0.5 with the fine modifier down.
        /// </summary>
        private float GetSizeAdjustmentAmount()
        {
            if (m_input.IsActivityDown(Activity.Editor_FineChange))
                return 0.5f;

            return 5;
        }

        /// <summary>
        /// Only boxes rotate; a selected circle is left alone.
        /// </summary>
        private void RotateSelected(float amount)
        {
            if (m_selectedOBB != -1)
            {
                // The shape is read out, changed and stored back, so the list entry holds the new
                // value.
                OBB obb = m_obbs[m_selectedOBB];
                obb.Rotation += amount;
                m_obbs[m_selectedOBB] = obb;
                m_needsSync = true;
            }
        }

        private void PositionSelected(Vector2 position)
        {
            if (m_selectedOBB != -1)
            {
                OBB obb = m_obbs[m_selectedOBB];
                obb.Center = position;
                m_obbs[m_selectedOBB] = obb;
                m_needsSync = true;
            }

            if (m_selectedRBB != -1)
            {
                RadialBB rbb = m_rbbs[m_selectedRBB];
                rbb.Center = position;
                m_rbbs[m_selectedRBB] = rbb;
                m_needsSync = true;
            }
        }

        /// <summary>
        /// A circle ignores the direction and changes its radius. Holding a width key and a height
        /// key together therefore changes the radius twice per Update.
        /// </summary>
        private void AdjustSelectedSize(float amount, Direction direction)
        {
            if (m_selectedOBB != -1)
            {
                OBB obb = m_obbs[m_selectedOBB];

                switch (direction)
                {
                    case Direction.Height:
                        obb.Height += amount;
                        break;
                    case Direction.Width:
                        obb.Width += amount;
                        break;
                }
                
                m_obbs[m_selectedOBB] = obb;
                m_needsSync = true;
            }

            if (m_selectedRBB != -1)
            {
                RadialBB rbb = m_rbbs[m_selectedRBB];
                rbb.Radius += amount;
                m_rbbs[m_selectedRBB] = rbb;
                m_needsSync = true;
            }
        }

        /// <summary>
        /// Only one index can be set, so at most one shape is removed. Clearing the index keeps it
        /// from pointing past the shortened list.
        /// </summary>
        private void DeleteSelected()
        {
            if (m_selectedOBB != -1)
            {
                m_obbs.RemoveAt(m_selectedOBB);
                m_selectedOBB = -1;
                m_needsSync = true;
            }

            if (m_selectedRBB != -1)
            {
                m_rbbs.RemoveAt(m_selectedRBB);
                m_selectedRBB = -1;
                m_needsSync = true;
            }
        }

        public void Update(float dt)
        {
            m_cursor.Center = m_input.Cursor2DLocation;

            
            // During a drag, commands are skipped and FindSelectedBB does not run. The dragged
            // shape therefore stays selected even when another shape passes under the pointer.
            if (!m_isInteracting)
            {
                if (m_input.IsActivityPressed(Activity.Editor_NewOBB))
                {
                    // New box is 100 by 100, unrotated and centred on the pointer; FindSelectedBB
                    // below can select it in the same Update.
                    OBB obb = new OBB(100, 100, 0);
                    obb.Center = m_cursor.Center;
                    m_obbs.Add(obb);
                    m_needsSync = true;
                }

                if (m_input.IsActivityPressed(Activity.Editor_NewRadialBB))
                {
                    RadialBB rbb = new RadialBB(25);
                    rbb.Center = m_cursor.Center;
                    m_rbbs.Add(rbb);
                    m_needsSync = true;
                }

                // Selection runs after creation and before the edit keys, so held keys act on
                // whatever is under the pointer this Update.
                FindSelectedBB();

                if (m_input.IsActivityDown(Activity.Editor_IncreaseRot))
                    RotateSelected(GetRotationAmount());

                if (m_input.IsActivityDown(Activity.Editor_DecreaseRot))
                    RotateSelected(-GetRotationAmount());


                if (m_input.IsActivityDown(Activity.Editor_IncreaseWidth))
                    AdjustSelectedSize(GetSizeAdjustmentAmount(), Direction.Width);

                if (m_input.IsActivityDown(Activity.Editor_DecreaseWidth))
                    AdjustSelectedSize(-GetSizeAdjustmentAmount(), Direction.Width);

                if (m_input.IsActivityDown(Activity.Editor_IncreaseHeight))
                    AdjustSelectedSize(GetSizeAdjustmentAmount(), Direction.Height);

                if (m_input.IsActivityDown(Activity.Editor_DecreaseHeight))
                    AdjustSelectedSize(-GetSizeAdjustmentAmount(), Direction.Height);

                if (m_input.IsActivityPressed(Activity.Editor_Delete))
                    DeleteSelected();

                if (m_input.IsActivityPressed(Activity.Editor_Save))
                    Save();

                if (m_input.IsActivityPressed(Activity.Editor_Load))
                    Load();
            }

            // Runs even when commands were skipped, to carry on or end a drag. The Update that
            // starts a drag has already handled commands.
            InteractWithSelected();

            // Rebuilds at most once per Update, however many edits set the flag.
            if (m_needsSync)
                SyncWithSimulator();
        }

        /// <summary>
        /// Outlines every shape; the renderers are DEBUG-only, so a release build draws nothing.
        /// </summary>
        public void Draw()
        {
            foreach (OBB obb in m_obbs)
                OBBRenderer.Draw(m_batch, obb);

            foreach (RadialBB rbb in m_rbbs)
                RadialBBRenderer.Draw(m_batch, rbb);
        }

        private bool HasSelected()
        {
            return m_selectedOBB != -1 || m_selectedRBB != -1;
        }

        private ICollidable GetSelected()
        {
             if (m_selectedOBB != -1)
                return m_obbs[m_selectedOBB];
            if (m_selectedRBB != -1)
                return m_rbbs[m_selectedRBB];
            return null;
        }

        private void InteractWithSelected()
        {
            // A drag goes on while the interact key stays down and a shape is selected; releasing
            // the key ends it.
            if (m_isInteracting)
            {
                if (HasSelected() && m_input.IsActivityDown(Activity.Editor_Interact))
                {
                    PositionSelected(m_input.Cursor2DLocation + m_offset);
                    return;
                }
                
                m_isInteracting = false;
            }
            else if(HasSelected() && m_input.IsActivityDown(Activity.Editor_Interact))
            {
                m_isInteracting = true;
                // Example: centre (200, 100) and pointer (210, 90) give offset (-10, 10), and
                // PositionSelected keeps that gap afterwards.
                m_offset = GetSelected().Center - m_input.Cursor2DLocation;
            }
        }
    }
} // BouncyCatIsBouncy
