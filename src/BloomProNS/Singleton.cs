/*
 * Lazily creates one shared T on first Instance access and returns that same object afterwards.
 */
namespace BloomProNS {
	public abstract class Singleton<T> where T : class, new() {
		private static T instance;

		public static T Instance {
			get {
				if (instance == null)
					instance = new T();

				return instance;
			}
		}

		protected Singleton() { }
	}

}
