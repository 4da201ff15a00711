/*
 * Creates and caches one object per xap and type name, loading each xap's assembly on demand.
 * ConfigXaps registers names without an assembly. GetPage calls LoadMudel, which, while the
 * assembly is missing, starts a load through Ex and then throws a BagException it has recorded.
 * The load callback stores the assembly, then invokes and removes the recorded exception with the
 * matching id.
 */
using System.Reflection;
using ArithCollect;
using Evbezo;
using System.Linq;
using System.Collections.Generic;
using System;

namespace CaseMap
{
	public class MudelManager
	{
		internal List<Tople<object, string, string>> pages;
		internal Dictionary<string, Assembly> bags;
		private object lockmark = new object();
		[System.ThreadStatic]
		internal volatile List<BagException> bagExceptionStore;

		internal MudelManager()
		{
			this.bagExceptionStore = new List<BagException>();
			this.bags = new Dictionary<string, Assembly>();
			this.pages = new List<Tople<object, string, string>>();
		}

		public void ConfigXaps(params string[] xaps)
		{
			foreach (var i in xaps) {
				// A null value marks the xap as not yet loaded; a repeated name makes
				// Dictionary.Add throw.
				bags.Add(i, null);
			}
		}

		public void Reset()
		{
			bags.Clear();
			pages.Clear();
		}

		internal object GetPage(string xapname, string typename)
		{
			// if not already mudel, will create it
			object ret = null;
			LoadMudel(xapname, typename);
			Assembly asbly = this.bags[xapname];
			IEnumerable<Tople<object, string, string>> list = from item in pages
				where item[xapname] != null && item[xapname][typename] != null
				select item;
			if (list.Count() == 0) {
				// create a mudel
				ret = Activator.CreateInstance(asbly.GetType(string.Format("{0}.{1}", xapname, typename)));
				pages.Add(Tople.C(ret, typename, xapname));
			} else if (list.Count() == 1) {
				ret = list.First().Item1;
			} else {
				pages.Clear();
			}
			return ret;
		}

		public void RemovePage(string xapname, string typename)
		{
			IEnumerable<Tople<object, string, string>> list = from item in pages
				where item[xapname] != null && item[xapname][typename] != null
				select item;
			if (list.Count() == 1) {
				pages.Remove(list.First());
			}
		}

		public object GetView(string xapname, string typename)
		{
			object ret = null;
			IEnumerable<Tople<object, string, string>> list = from item in pages
				where item[xapname] != null && item[xapname][typename] != null
				select item;
			if (list.Count() == 1) {
				ret = list.First().Item1;
			}

			return ret;
		}

		private void CheckBag(string id)
		{
			var ex = new BagException(id);
			bagExceptionStore.Add(ex);
			throw ex;
		}

		internal void LoadMudel(string xap, string typename)
		{
			// An unregistered xap name throws KeyNotFoundException here.
			if (bags[xap] == null) {
				var id = string.Format("{0}.{1}", xap, typename);
				Ex.LoadAssemblyByXap(xap, xap, x => {
					bags[xap] = x;
					// invoke
					var ls = from y in bagExceptionStore
						where y.id == id
							select y;
					// First throws if no recorded exception has this id.
					var z = ls.First();
					z.Invoke();
					bagExceptionStore.Remove(z);
				});
				// Throws on every call until the callback has stored the assembly.
				CheckBag(id);
			}
		}
	}
}
