/*
 * Gives each type T a single lazily created instance, built through T's non-public parameterless
 * constructor and shared by all callers.
 */
using System;
using System.Diagnostics;

namespace Peltator.Api.Tools
{
	public class SingletonBase<T> where T : class
	{
		#region Singleton

		private static T m_Instance = null;
		protected static readonly object m_LockObject = new Object();

		[DebuggerNonUserCode()]
		public static T Instance
		{
			get {
				lock (m_LockObject)
				{
					if (m_Instance == null)
					{
						Type t = typeof (T);
						var constructors = t.GetConstructors();

						// GetConstructors lists only public constructors, so any public one makes
						// T refuse the pattern.
						if (constructors != null && constructors.Length > 0)
						{
							throw new InvalidOperationException("This class cannot be used in a Singleton-Pattern because it has public constructors.");
						}

						m_Instance = (T)Activator.CreateInstance(t, true);
					}
				}
				
				return m_Instance;
			}
		}
		
		#endregion
	}
}
