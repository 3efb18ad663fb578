/*
 * Keeps a single lazily created instance that exposes one shared LangResources object, both
 * untyped through Localizedresources and typed through LocalizedValues.
 */
using ZendaLio.Phone.Photo365.Resources;

namespace ZendaLio.Phone.Photo365.UI
{
	public class LocalizedStrings
	{
		private static LocalizedStrings _instance;
		static object localizedresources = new LangResources();

		public LocalizedStrings()
		{
		}

		public static LocalizedStrings Instance
		{
			get
			{
				if (_instance == null)
					_instance = new LocalizedStrings();
				return _instance;
			}
		}

		public object Localizedresources { get { return localizedresources; } }

		public LangResources LocalizedValues
		{
			get
			{
				return localizedresources as LangResources;
			}
		}
	}
}
