using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ZalraNix.Tests
{
	/// <summary>
	/// The run points HOME, and with it Mono's registry, at a temporary folder (test.runsettings),
	/// so that no test touches a user's settings; each test starts with none of the program's.
	/// </summary>
	public abstract class TestBase : IDisposable
	{
		protected TestBase()
		{
			if (!(Environment.GetEnvironmentVariable("HOME") ?? "").EndsWith("zalranix-tests-home"))
			{
				throw new InvalidOperationException("Run the tests with test.runsettings, which points HOME at a temporary folder.");
			}
			Microsoft.Win32.Registry.CurrentUser.DeleteSubKeyTree(@"Software\ZalraNix", false);
		}

		private readonly List<object> called = new List<object>();

		/// <summary>
		/// Stops the timers of the forms the test called into: a disposed form's timer would
		/// otherwise go on ticking in a later test's message loop.
		/// </summary>
		public virtual void Dispose()
		{
			foreach (object form in called)
			{
				foreach (FieldInfo field in form.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic))
				{
					if (field.FieldType == typeof(Timer))
					{
						((Timer) field.GetValue(form)).Enabled = false;
					}
				}
			}
		}

		/// <summary>
		/// Calls a private method of the form, as its event handlers are reached.
		/// </summary>
		protected object Call(object target, string method, params object[] args)
		{
			if (target is Form && !called.Contains(target))
			{
				called.Add(target);
			}
			MethodInfo info = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
			try
			{
				return info.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				throw e.InnerException;
			}
		}

		protected static T Field<T>(object target, string name)
		{
			return (T) target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
		}

		protected static void SetField(object target, string name, object value)
		{
			target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);
		}
	}

	/// <summary>
	/// Answers every modal window (message boxes and dialogs) that opens while it is alive with the
	/// given result, and records their titles.
	/// </summary>
	public sealed class ModalAnswerer : IDisposable
	{
		private readonly Timer timer;
		public DialogResult Answer;
		public readonly List<string> Seen = new List<string>();
		public readonly List<Form> Answered = new List<Form>();

		public ModalAnswerer(DialogResult answer)
		{
			Answer = answer;
			timer = new Timer();
			timer.Interval = 50;
			timer.Tick += new EventHandler(Timer_Tick);
			timer.Start();
		}

		private void Timer_Tick(object sender, EventArgs e)
		{
			foreach (Form form in new List<Form>(EnumerateForms()))
			{
				if (form.Modal && form.Visible && form.DialogResult == DialogResult.None && !Answered.Contains(form))
				{
					Answered.Add(form);
					Seen.Add(form.Text);
					// Closing may open another modal window (a game asks before it closes), which
					// must find this timer free to answer it.
					form.BeginInvoke(new MethodInvoker(new Closer(form, Answer).Close));
				}
			}
		}

		private sealed class Closer
		{
			private readonly Form form;
			private readonly DialogResult result;

			public Closer(Form form, DialogResult result)
			{
				this.form = form;
				this.result = result;
			}

			public void Close()
			{
				form.DialogResult = result;
			}
		}

		private static IEnumerable<Form> EnumerateForms()
		{
			foreach (Form form in Application.OpenForms)
			{
				yield return form;
			}
		}

		public void Dispose()
		{
			timer.Stop();
			timer.Dispose();
		}
	}
}
