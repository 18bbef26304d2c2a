/*
 * Stand-in for the Troschuetz UICultureChanger component, a library that no package registry
 * serves: only the members that Form1 uses. ApplyCulture sets the thread's UI culture and applies,
 * for each form given to AddForm, that form's resources for the culture through
 * ComponentResourceManager: the form ("$this"), each component field by its name, and the tool
 * tips (name.ToolTip) when ApplyToolTip is on. A form whose type has no resources is left as it is.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using System.Resources;
using System.Threading;
using System.Windows.Forms;

namespace Troschuetz
{
	public class UICultureChanger : Component
	{
		private List<Form> _forms = new List<Form>();

		public bool ApplyHelp { get; set; }
		public bool ApplyLocation { get; set; }
		public bool ApplyRightToLeft { get; set; }
		public bool ApplyRightToLeftLayout { get; set; }
		public bool ApplySize { get; set; }
		public bool ApplyToolTip { get; set; }

		public void AddForm(Form form)
		{
			_forms.Add(form);
		}

		public void ApplyCulture(CultureInfo culture)
		{
			Thread.CurrentThread.CurrentUICulture = culture;
			foreach (Form form in _forms)
			{
				ComponentResourceManager resources = new ComponentResourceManager(form.GetType());
				try
				{
					resources.GetResourceSet(CultureInfo.InvariantCulture, true, false);
				}
				catch (MissingManifestResourceException)
				{
					continue;
				}
				resources.ApplyResources(form, "$this", culture);
				FieldInfo[] fields = form.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				ToolTip toolTip = null;
				foreach (FieldInfo field in fields)
				{
					object value = field.GetValue(form);
					if (value is ToolTip)
						toolTip = (ToolTip)value;
					if (value is Component)
						resources.ApplyResources(value, field.Name, culture);
				}
				if (!ApplyToolTip || toolTip == null)
					continue;
				foreach (FieldInfo field in fields)
				{
					string tip = resources.GetString(field.Name + ".ToolTip", culture);
					if (tip != null && field.GetValue(form) is Control)
						toolTip.SetToolTip((Control)field.GetValue(form), tip);
				}
			}
		}
	}
}
