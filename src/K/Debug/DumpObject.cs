/*
 * Writes one object as indented text: plain values as they print, lists and dictionaries item by
 * item, other objects member by member (public fields, and public properties when verbose), down
 * to maxDepth levels. An object met again on the same path is named instead of repeated.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;

namespace K.Debug {
	public class DumpObject {

		private object m_Object;
		private int m_Indent;
		private bool m_Verbose;
		private int m_MaxDepth;
		private StringBuilder m_Text;
		/// <summary>
		/// Objects on the current path from the root, pushed before their children are written and
		/// popped after; it is used only for the repeat check.
		/// </summary>
		private List<object> m_Path = new List<object>();

		public DumpObject(object o, int indent, bool verbose, int maxDepth) {
			m_Object = o;
			m_Indent = indent;
			m_Verbose = verbose;
			m_MaxDepth = maxDepth;
		}

		public string Dump() {
			// A fresh builder on every call, so one instance can dump again without old text.
			m_Text = new StringBuilder();
			Write(m_Object, 0);
			return m_Text.ToString();
		}

		private void Write(object o, int depth) {
			if (o == null) {
				m_Text.Append("null");
				return;
			}
			Type type = o.GetType();
			if (o is string) {
				m_Text.Append('"').Append(o).Append('"');
				return;
			}
			// These leaf types print through Convert.ToString with the invariant culture, so a
			// JSONNode is shown as its own text, not member by member.
			if (type.IsPrimitive || type.IsEnum || o is decimal || o is DateTime || o is TimeSpan || o is SimpleJson.JSONNode) {
				m_Text.Append(Convert.ToString(o, CultureInfo.InvariantCulture));
				return;
			}
			// The check compares references only along the current path, so an object reached
			// twice through sibling branches is written twice and only real cycles are cut.
			foreach (object seen in m_Path) {
				if (ReferenceEquals(seen, o)) {
					m_Text.Append("<").Append(type.Name).Append(", shown above>");
					return;
				}
			}
			// With maxDepth 1, Write(root,0) writes the root's members, but a nested object
			// reaches Write(x,1), where 1 >= 1, so it prints its ToString.
			if (depth >= m_MaxDepth) {
				m_Text.Append(o);
				return;
			}
			m_Path.Add(o);
			if (m_Verbose)
				m_Text.Append(type.Name).Append(' ');
			// Dictionaries are tested before IEnumerable because an IDictionary is also enumerable
			// and would otherwise print as a list of DictionaryEntry items.
			if (o is IDictionary) {
				m_Text.Append('{');
				foreach (DictionaryEntry entry in (IDictionary)o) {
					NewLine(depth + 1);
					m_Text.Append(entry.Key).Append(": ");
					Write(entry.Value, depth + 1);
				}
				Close(depth, '}');
			} else if (o is IEnumerable) {
				m_Text.Append('[');
				int i = 0;
				foreach (object item in (IEnumerable)o) {
					NewLine(depth + 1);
					m_Text.Append('[').Append(i++).Append("] ");
					Write(item, depth + 1);
				}
				Close(depth, ']');
			} else {
				m_Text.Append('{');
				foreach (FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.Instance)) {
					NewLine(depth + 1);
					m_Text.Append(field.Name).Append(": ");
					Write(field.GetValue(o), depth + 1);
				}
				if (m_Verbose) {
					foreach (PropertyInfo property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance)) {
						// Indexers and write-only properties are skipped because GetValue(o, null)
						// needs a readable property with no index.
						if (!property.CanRead || property.GetIndexParameters().Length > 0)
							continue;
						NewLine(depth + 1);
						m_Text.Append(property.Name).Append(": ");
						object value;
						try {
							value = property.GetValue(o, null);
						} catch (Exception e) {
							// Reflection wraps a getter's exception, so the inner exception's type
							// is shown when there is one.
							m_Text.Append("<").Append((e.InnerException ?? e).GetType().Name).Append('>');
							continue;
						}
						Write(value, depth + 1);
					}
				}
				Close(depth, '}');
			}
			m_Path.RemoveAt(m_Path.Count - 1);
		}

		private void NewLine(int depth) {
			// The line is indented by depth times the indent width, for example depth 3 with
			// indent 2 gives 6 spaces.
			m_Text.Append('\n').Append(' ', depth * m_Indent);
		}

		private void Close(int depth, char bracket) {
			char last = m_Text[m_Text.Length - 1];
			// An empty container stays as "{}" or "[]". Otherwise the bracket goes on its own line
			// at the parent's indent.
			if (last != '{' && last != '[')
				NewLine(depth);
			m_Text.Append(bracket);
		}
	}
}
