using System.Runtime.CompilerServices;

namespace AlteNia.OutlookAddin.Properties
{
	[global::System.Diagnostics.DebuggerNonUserCode]
	[global::System.CodeDom.Compiler.GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
	internal class Resources
	{
		private static global::System.Resources.ResourceManager resourceMan;

		private static global::System.Globalization.CultureInfo resourceCulture;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal Resources()
		{
		}

		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		internal static global::System.Resources.ResourceManager ResourceManager
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				if (resourceMan == null)
				{
					resourceMan = new global::System.Resources.ResourceManager("AlteNia.OutlookAddin.Properties.Resources", typeof(Resources).Assembly);
				}
				return resourceMan;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static global::System.Globalization.CultureInfo GetResourceCulture()
		{
			return resourceCulture;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetResourceCulture(object value)
		{
			resourceCulture = (global::System.Globalization.CultureInfo)value;
		}
	}
}
