/*
 * Drives two lists of game objects. Plain updateables are only updated. Dynamic objects have their
 * content loaded when registered, and are both updated and drawn. Update runs every updateable
 * before any dynamic object, and Draw touches only the dynamic ones.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework.Content;

namespace BouncyCatIsBouncy
{
    internal class ObjectManager
    {
        private ContentManager m_contentManager;
        private List<IDynamicObject> m_dynamicObjs = new List<IDynamicObject>();
        private List<IUpdateable> m_updateables = new List<IUpdateable>();

        public ObjectManager(ContentManager content)
        {
            m_contentManager = content;
        }

        public void AddObject(IUpdateable obj)
        {
            m_updateables.Add(obj);
        }

        public void AddDynamicObject(IDynamicObject obj)
        {
            // Content loads before the object joins the list, so it is ready by its first Update
            // or Draw.
            obj.LoadContent(m_contentManager);
            m_dynamicObjs.Add(obj);
        }

        /// <summary>
        /// Objects must not be added from inside these loops, since a List throws if it changes
        /// while being enumerated.
        /// </summary>
        public void Update(float dt)
        {
            foreach (var obj in m_updateables)
                obj.Update(dt);
            foreach (var dynObj in m_dynamicObjs)
                dynObj.Update(dt);
        }

        public void Draw()
        {
            foreach (var dynObj in m_dynamicObjs)
                dynObj.Draw();
        }
    }
}
