/*
 * Builds a composite 3D model out of part objects held in bags and draws them as one indexed mesh.
 * Each Present first runs the countdown for the current state and fires its action. It then
 * presents every part in the model's scene. SetData merges all part vertices into the model's own
 * list, runs a one-shot index-setting handler, recomputes triangle normals and defers to the base
 * buffer setup before the indexed draw. Setting World copies the same matrix onto every part.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using XNA=Microsoft.Xna.Framework;
using System.Windows;
using XAudio = Microsoft.Xna.Framework.Audio; 

namespace XnaCanvas
{
    public class XModel : XObject
    {
        /// <summary>モデル状態</summary>
        public string currentState;
        /// <summary>状態テーブル,状態名と表示カウント</summary>
        public Dictionary<string, ushort> stateTable;

        /// <summary>状態アクション</summary>
        public event Action<string, XModel> StateAction;
        protected void OnStateAction(string stateid)
        {
            if (StateAction != null)
            {
                this.StateAction(stateid, this);
            }
        }

        /// <summary>現在の状態のカウント値を取る</summary>
        protected ushort GetState(string stateId)
        {
            // Null or empty ids and ids missing from stateTable both read as 0, so Present skips
            // the state action for them.
            if (string.IsNullOrEmpty(stateId))
            {
                return 0;
            }
            if (!stateTable.Keys.Contains(stateId))
            {
                return 0;
            }
            return stateTable[stateId];
        }


        /// <summary>その他の設定イベント</summary>
        public event Action<XModel> ModelIndexSetting;
        protected virtual void OnModelIndexSetting()
        {
            if (this.ModelIndexSetting != null)
            {
                ModelIndexSetting(this);
                // Clearing the handler after one call means it fires only on the first SetData
                // after subscribing; later calls keep whatever indices already exist.
                ModelIndexSetting = null;
            }
        }

        /// <summary>
        /// Incremented by each AddParts, so it tracks the number of bags in parts.
        /// </summary>
        public int PartCount=0;
        public int VertextCount = 0;

        List<XObjectBag> parts;
        /// <summary>このモデルに保持している３dオブジェクトのワールド</summary>
        public override XNA.Matrix World
        {
            get
            {
                return base.World;
            }
            set
            {
                base.World = value;
                // parts is assigned only in the constructor body, so a World set while the base
                // constructor runs would find it null.
                if (parts != null)
                {
                    foreach (var item in parts)
                    {
                        item.XObj.World = value;
                    }
                }
            }
        }


        public XModel(XNA.Graphics.PrimitiveType pt = XNA.Graphics.PrimitiveType.TriangleList)
        {
            vertices = new List<VertexPositionNormalColor>();
            indices = new List<ushort>();

            PrimitivType = pt;
            isDynamicIV = true;
            parts = new List<XObjectBag>();
            PartCount = 0;
            VertextCount = 0;
            stateTable = new Dictionary<string, ushort>();

        }

        /// <summary>3Dパーツを追加する</summary>
        public XObjectBag AddParts(XObj2 xobj2,string name="",string partName="")
        {
            // num is the list size before the add, e.g. the first part gets 0 and the second 1,
            // which this[int] later matches.
            var xobjBag = new XObjectBag(name, partName, xobj2, parts.Count, this);
            parts.Add(xobjBag);
            PartCount++;
            return xobjBag;
        }
        /// <summary>3Dパーツを追加する</summary>
        public XObjectBag AddParts(XObj3 xobj3, string name = "", string partName = "")
        {
            var xobjBag = new XObjectBag(name, partName,xobj3, parts.Count, this);
            parts.Add(xobjBag);
            PartCount++;
            return xobjBag;
        }
        /// <summary>Partsの配列インデックス</summary>
        public XObjectBag this[int index]
        {
            get
            {
                // Looks up by num, not by position; First throws InvalidOperationException when no
                // bag has that number.
                var res = from item in parts where item.num == index select item;
                return res.First();
            }
        }
        /// <summary>Partsで指定した文字の列挙</summary>
        public IEnumerable<XObjectBag> this[string partName]
        {
            get
            {
                var res = from item in parts where item.partName == partName select item;
                // The query is deferred, so each enumeration rescans parts and includes bags added
                // since the indexer was read.
                return res;
            }
        }
        /// <summary>Partsで指定した文字の最初の要素</summary>
        public XObjectBag this[string partName,string name]
        {
            get
            {
                var res = from item in parts where item.partName == partName &&item.name==name select item;
                // First throws InvalidOperationException when no bag matches both names; with
                // duplicates the earliest added wins.
                return res.First();
            }
        }
        public void ResetNomal3()
        {
            // A list steps by three, so a trailing index count not divisible by three is ignored,
            // e.g. 8 indices give two triangles; a strip steps by one.
            bool strip = PrimitivType == XNA.Graphics.PrimitiveType.TriangleStrip;
            // A vertex shared by several triangles keeps the normal of the last triangle
            // processed, and the cross product is stored without normalizing.
            for (int i = 0, ci = indices.Count - 2; i < ci; i += strip ? 1 : 3)
            {
                var a = vertices[indices[i]].position - vertices[indices[i + 1]].position;
                var b = vertices[indices[i]].position - vertices[indices[i + 2]].position;
                var n = XNA.Vector3.Cross(a, b);
                // Every other triangle of a strip runs the other way round.
                if (strip && i % 2 == 1) n = -n;
                vertices[indices[i]] = vertices[indices[i]].SetNormal(n);
                vertices[indices[i + 1]] = vertices[indices[i + 1]].SetNormal(n);
                vertices[indices[i + 2]] = vertices[indices[i + 2]].SetNormal(n);
            }
        }
        public override void Present()
        {
            // Each Present with a positive count fires StateAction once and decrements, so a count
            // of 2 fires on the next two calls and then stops.
            if (GetState(currentState) > 0)
            {
                this.OnStateAction(currentState);
                stateTable[currentState]--;
            }

            // Parts are presented in the model's scene before the model rebuilds its own buffers
            // from their vertices.
            foreach (var item in parts)
            {
                item.XObj.xsence = xsence;
                item.XObj.Present();
            }
            // With no indices the parts are still presented, but the model itself draws nothing.
            if (indices.Count > 0)
            {
                //verticesとindicesの確定
                SetData();
                /// 共通の設定
                effect.World = World;
                effect.View = xsence.viewer;
                effect.Projection = xsence.projection;
                effect.DiffuseColor = xsence.diffuseColor.ToVector3();
                // Maps the byte alpha to 0..1, e.g. A=128 gives about 0.502.
                effect.Alpha = xsence.diffuseColor.A / 255f;
                XSence.Device.SetVertexBuffer(vbuffer);
                // drawするインデックスのバッファを設定
                XSence.Device.Indices = ibuffer;
                foreach (var pass in effect.CurrentTechnique.Passes)
                {
                    pass.Apply();
                    XSence.Device.DrawIndexedPrimitives(PrimitivType, 0, 0, vertices.Count, 0, primitiveCount);
                }
            }
        }
        public override void SetData()
        {
            // Vertices are rebuilt by concatenating parts in order, so each part is offset by the
            // earlier parts' counts, e.g. parts of 4 and 6 vertices put the second at 4 to 9.
            vertices.Clear();
            VertextCount = 0;
            foreach (var part in parts)
            {
                foreach (var vertex in part.XObj.vertices)
                {
                    vertices.Add(vertex);
                    VertextCount++;
                }
            }
            // The handler runs after merging, so it sees the combined vertex list, and before the
            // normals, which read indices.
            OnModelIndexSetting();
            // Normals are recomputed for both list and strip topologies.
            if (PrimitivType == XNA.Graphics.PrimitiveType.TriangleList || PrimitivType == XNA.Graphics.PrimitiveType.TriangleStrip)
            {
                ResetNomal3();
            }
            base.SetData();
        }
        public override void ClearBuffer()
        {
            VertextCount = 0;
            base.ClearBuffer();
        }
    }
}
