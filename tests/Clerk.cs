using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using NUnit.Framework;

namespace Elsazo.CF.MatrixMobileXDock.Tests
{
	/// <summary>
	/// Drives modal screens as a clerk does: steps wait in a queue and a timer runs each one as
	/// soon as the form or message box that it waits for is open.
	/// </summary>
	public static class Clerk
	{
		private static readonly Queue<Func<bool>> m_steps = new Queue<Func<bool>>();
		private static readonly List<string> m_captions = new List<string>();
		private static readonly HashSet<Form> m_boxes = new HashSet<Form>();

		/// <summary>Captions of the message boxes that opened during the last Run, in order.</summary>
		public static List<string> Captions
		{
			get { return m_captions; }
		}

		/// <summary>Answers the message box with this caption.</summary>
		public static void Answer(string caption, DialogResult result = DialogResult.OK)
		{
			m_steps.Enqueue(() =>
			{
				Form box = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && f.Text == caption);
				if (box == null)
					return false;
				box.DialogResult = result;
				return true;
			});
		}

		/// <summary>Acts on the newest open form of type T.</summary>
		public static void On<T>(Action<T> act) where T : Form
		{
			m_steps.Enqueue(() =>
			{
				T form = Application.OpenForms.OfType<T>().LastOrDefault(f => f.Visible);
				if (form == null)
					return false;
				act(form);
				return true;
			});
		}

		/// <summary>Runs the blocking action while the steps play, and asserts they all ran.</summary>
		public static void Run(Action blocking)
		{
			m_captions.Clear();
			m_boxes.Clear();
			DateTime lastProgress = DateTime.Now;
			Timer timer = new Timer();
			timer.Interval = 50;
			timer.Tick += delegate
			{
				foreach (Form f in Application.OpenForms)
				{
					if (f.Visible && f.GetType().Name == "MessageBoxForm" && m_boxes.Add(f))
						m_captions.Add(f.Text);
				}
				if (m_steps.Count > 0 && m_steps.Peek()())
				{
					m_steps.Dequeue();
					lastProgress = DateTime.Now;
				}
				else if ((DateTime.Now - lastProgress).TotalSeconds > 15)
				{
					// Nothing matched for a long time: close what is open so the test can fail.
					lastProgress = DateTime.Now;
					Form top = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && f.Modal);
					if (top != null)
						top.DialogResult = DialogResult.Cancel;
				}
			};
			timer.Start();
			try
			{
				blocking();
			}
			finally
			{
				timer.Stop();
				timer.Dispose();
			}
			int left = m_steps.Count;
			m_steps.Clear();
			Assert.That(left, Is.EqualTo(0), "steps left unplayed");
		}

		/// <summary>Reads a designer field of a form by its name, declared by its class or a base class.</summary>
		public static T Field<T>(object form, string name)
		{
			Type type = form.GetType();
			while (type.GetField(name, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public) == null)
				type = type.BaseType;
			return (T)type.GetField(name, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public).GetValue(form);
		}

		/// <summary>Types into a text box and presses Enter.</summary>
		public static void Scan(TextBox box, string text)
		{
			box.Text = text;
			MethodInfo onKeyDown = typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance);
			onKeyDown.Invoke(box, new object[] { new KeyEventArgs(Keys.Enter) });
		}
	}
}
