// Stand-in for NVelocity, which no registry serves: it knows $name.Prop and an unnested #foreach.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;

namespace NVelocity {
	/// <summary>
	/// Names the values that a template reads.
	/// </summary>
	public class VelocityContext {
		internal Dictionary<string, object> values = new Dictionary<string, object>();

		public void Put(string key, object value) {
			values[key] = value;
		}
	}
}

namespace NVelocity.App {
	/// <summary>
	/// Merges a template with a context.
	/// </summary>
	public class VelocityEngine {
		static Regex syntax = new Regex(@"#foreach\(\$(\w+) in \$([\w.]+)\)\r?\n?(.*?)#end\r?\n?|\$(\w+(\.\w+)*)", RegexOptions.Singleline);

		/// <summary>
		/// The logTag argument is ignored in this stub, whereas NVelocity uses it to name the
		/// template in its log and error messages.
		/// </summary>
		public void Evaluate(VelocityContext context, TextWriter writer, string logTag, string template) {
			writer.Write(merge(context.values, template));
		}

		static string merge(Dictionary<string, object> values, string template) {
			return syntax.Replace(template, m => {
				if (!m.Groups[1].Success) {
					return (resolve(values, m.Groups[4].Value) ?? m.Value).ToString();
				}
				string text = "";
				foreach (object item in resolve(values, m.Groups[2].Value) as IEnumerable ?? new object[0]) {
					values[m.Groups[1].Value] = item;
					text += merge(values, m.Groups[3].Value);
				}
				return text;
			});
		}

		static object resolve(Dictionary<string, object> values, string reference) {
			string[] names = reference.Split('.');
			object value;
			values.TryGetValue(names[0], out value);
			for (int i = 1; i < names.Length && value != null; i++) {
				value = value.GetType().GetProperty(names[i])?.GetValue(value, null);
			}
			return value;
		}
	}
}
