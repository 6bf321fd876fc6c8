// Small replacement of Boo's runtime library (Boo.Lang), which no package registry serves:
// only the members that Bacon calls.
using System.Collections;

namespace Boo.Lang {
	public interface ICallable {
		object Call(object[] args);
	}

	public class Hash : Hashtable {
	}

	/// <summary>
	/// An ordered list of objects.
	/// </summary>
	public class List : System.Collections.Generic.List<object> {
		public List() {
		}

		/// <summary>
		/// The items are copied; takeOwnership only tells Boo it may keep the array.
		/// </summary>
		public List(object[] items, bool takeOwnership) : base(items) {
		}
	}
}
