/*
 * Holds one scene: a dictionary of XObjects keyed by id, the camera matrices they can draw with,
 * and the graphics device shared by every scene and object. XCanvas calls Apply on the current
 * scene each frame. Apply calls Present on each object and then raises RefreshState, passing the
 * live dictionary rather than a snapshot.
 */
using System.Collections.Generic;
using System.Windows.Graphics;
using GraphicsDeviceManager = System.Windows.Graphics.GraphicsDeviceManager;
using Microsoft.Xna.Framework.Graphics;
using System;
using Microsoft.Xna.Framework;
namespace XnaCanvas
{
    public class XSence
    {
        public static GraphicsDevice Device;
        static XSence()
        {
            // Device stays null when no GraphicsDeviceManager is current, and XObject's
            // constructor needs it.
            if (GraphicsDeviceManager.Current != null)
            {
                Device = GraphicsDeviceManager.Current.GraphicsDevice;
            }
        }
        public Microsoft.Xna.Framework.Color diffuseColor;

        Dictionary<string, XObject> xobjs;
        public XSence()
        {
            xobjs = new Dictionary<string, XObject>();
            InitialCamera();
            diffuseColor = Microsoft.Xna.Framework.Color.FromNonPremultiplied(50, 50, 100, 220);
        }

        public XObject this[string objectid]
        {
            get
            {
                return xobjs[objectid];
            }
        }
        public T Get<T>(string id) where T : XObject
        {
            // Throws when the id is absent, but gives null when the stored object is not a T.
            return xobjs[id] as T;
        }
        public Microsoft.Xna.Framework.Matrix viewer;
        public Microsoft.Xna.Framework.Matrix projection;
        public static Vector3 camerap;
        public void InitialCamera(float cameraPos = 10, float fieldOfView = MathHelper.PiOver4,
                     float aspectRedio = 1, float nearPlaneDistance = 1, float farPlaneDistance = 100)
        {
            // With the defaults, the camera sits at (0, 0, 10) looking at the origin with Up as
            // up. The projection has a 45° field of view, aspect 1 and a depth range of 1 to 100.
            viewer = Microsoft.Xna.Framework.Matrix.CreateLookAt(Vector3.Backward * cameraPos, Vector3.Zero, Vector3.Up);
            projection = Microsoft.Xna.Framework.Matrix.CreatePerspectiveFieldOfView(fieldOfView, aspectRedio, nearPlaneDistance, farPlaneDistance);

        }

        public event EventHandler<RefreshStateArgs> RefreshState;
        protected virtual void OnRefreshState()
        {
            if (RefreshState != null)
            {
                RefreshState(this, new RefreshStateArgs(xobjs));
            }
        }
        internal void Apply()
        {
            foreach (var item in xobjs)
            {
                item.Value.Present();
            }
            OnRefreshState();
        }
        public XObject Add(string id, XObject xo)
        {
            // Dictionary.Add throws on a duplicate id, before the object is linked to this scene.
            xobjs.Add(id, xo);
            xo.xsence = this;
            return xo;
        }
        public void Remove(string id)
        {
            xobjs.Remove(id);
        }
        public void Clear()
        {
            xobjs.Clear();
        }

    }
    public class RefreshStateArgs : EventArgs
    {
        public Dictionary<string, XObject> result;
        public RefreshStateArgs(Dictionary<string, XObject> r)
        {
            result = r;
        }
    }
}
