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
				Form box = Box(caption);
				if (box == null)
					return false;
				box.DialogResult = result;
				return true;
			});
		}

		/// <summary>
		/// Answers the "Complete" box of a module's download. The module's 5-second timer that
		/// would close the box is switched off first: it is not disposed with the form and would
		/// close a later "Complete" box.
		/// </summary>
		public static void AnswerDownload(Form module)
		{
			m_steps.Enqueue(() =>
			{
				Form box = Box("Complete");
				if (box == null)
					return false;
				Field<Timer>(module, "timerCloseMessageBox").Enabled = false;
				box.DialogResult = DialogResult.OK;
				return true;
			});
		}

		/// <summary>Downloads the module's shipments with Get Shipments.</summary>
		public static void GetShipments(Form module)
		{
			AnswerDownload(module);
			Run(() => Click(module, "btnGetShipments"));
		}

		private static Form Box(string caption)
		{
			return Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && f.Text == caption);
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

		/// <summary>
		/// Acts on the newest open form of type T on that form's next turn, so that a message box
		/// or screen the act opens is driven by the steps queued after it (under Mono the timer
		/// does not tick again while a step of its own holds a modal open).
		/// </summary>
		public static void OnNextTurn<T>(Action<T> act) where T : Form
		{
			On<T>(form => form.BeginInvoke((MethodInvoker)delegate { act(form); }));
		}

		/// <summary>Scans into the named text box of the newest form of type T on its next turn.</summary>
		public static void ScanOnNextTurn<T>(string textBox, string label) where T : Form
		{
			OnNextTurn<T>(form => Scan(Field<TextBox>(form, textBox), label));
		}

		/// <summary>Clicks the named button or menu item of the newest form of type T on its next turn.</summary>
		public static void ClickOnNextTurn<T>(string name) where T : Form
		{
			OnNextTurn<T>(form => Click(form, name));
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

		/// <summary>Reads a class's private static field by its name.</summary>
		public static T Static<T>(Type type, string name)
		{
			return (T)type.GetField(name, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
		}

		/// <summary>Types into a text box and presses Enter.</summary>
		public static void Scan(TextBox box, string text)
		{
			box.Text = text;
			MethodInfo onKeyDown = typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance);
			onKeyDown.Invoke(box, new object[] { new KeyEventArgs(Keys.Enter) });
		}

		/// <summary>Clicks the form's button or menu item of this name.</summary>
		public static void Click(Form form, string name)
		{
			object control = Field<object>(form, name);
			if (control is MenuItem)
				((MenuItem)control).PerformClick();
			else
				((IButtonControl)control).PerformClick();
		}

		/// <summary>The text of the form's label of this name.</summary>
		public static string LabelText(Form form, string name)
		{
			return Field<Label>(form, name).Text;
		}

		/// <summary>
		/// Opens the module's scan screen with Scan, scans the label on the screen's next turn (the
		/// message box it raises, if a caption is given, is answered so), then OK. Returns the
		/// result line.
		/// </summary>
		public static string ScanOnScanForm(Form module, string label, string caption = null, DialogResult answer = DialogResult.OK)
		{
			string result = null;
			OnNextTurn<ScanForm>(form =>
			{
				Scan(Field<TextBox>(form, "txtScan"), label);
				result = LabelText(form, "lblResult");
				Click(form, "btnOK");
			});
			if (caption != null)
				Answer(caption, answer);
			Run(() => Click(module, "btnScan"));
			return result;
		}

		/// <summary>The first node under these, at any depth, whose text starts with this; null when none.</summary>
		public static TreeNode FindNode(TreeNodeCollection nodes, string textStart)
		{
			return AllNodes(nodes).FirstOrDefault(node => node.Text.StartsWith(textStart));
		}

		/// <summary>Every node under these, at any depth, parents first.</summary>
		public static IEnumerable<TreeNode> AllNodes(TreeNodeCollection nodes)
		{
			foreach (TreeNode node in nodes)
			{
				yield return node;
				foreach (TreeNode child in AllNodes(node.Nodes))
					yield return child;
			}
		}
	}
}
