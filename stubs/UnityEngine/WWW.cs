// Stand-in for Unity's WWW and WWWForm: a real HTTP request (HttpClient), made at construction.
// It is awaited there, since the host's frames run faster than real time: runs repeat.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	/// <summary>
	/// HTTP request (GET, or POST of a form); a coroutine yielding it resumes once it is done.
	/// </summary>
	public class WWW : CustomYieldInstruction
	{
		static readonly HttpClient s_Client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		bool m_IsDone;
		string m_Text = "";
		string m_Error;

		/// <summary>GET url.</summary>
		public WWW(string url) { Begin(url, null); }

		/// <summary>POST the form to url (application/x-www-form-urlencoded).</summary>
		public WWW(string url, WWWForm form) { Begin(url, new FormUrlEncodedContent(form.m_Fields)); }

		void Begin(string url, HttpContent content)
		{
			Task.Run(async () =>
			{
				try
				{
					using (HttpResponseMessage res = content == null ? await s_Client.GetAsync(url) : await s_Client.PostAsync(url, content))
					{
						m_Text = await res.Content.ReadAsStringAsync();
						if (!res.IsSuccessStatusCode) m_Error = (int)res.StatusCode + " " + res.ReasonPhrase;
					}
				}
				catch (Exception e) { m_Error = e.Message; }
				m_IsDone = true;
			}).Wait();
		}

		/// <summary>True once the answer (or a failure) has arrived.</summary>
		public bool isDone { get { return m_IsDone; } }
		/// <summary>Response body; "" until done.</summary>
		public string text { get { return m_IsDone ? m_Text : ""; } }
		/// <summary>Null on a 2xx answer, else the status or exception message.</summary>
		public string error { get { return m_IsDone ? m_Error : null; } }
		/// <summary>Keeps a yielding coroutine waiting until done.</summary>
		public override bool keepWaiting { get { return !isDone; } }

		/// <summary>Escapes a string for use in a URL.</summary>
		public static string EscapeURL(string s) { return Uri.EscapeDataString(s); }
	}

	/// <summary>
	/// Form fields for a POST.
	/// </summary>
	public class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> m_Fields = new List<KeyValuePair<string, string>>();

		/// <summary>Adds a text field.</summary>
		public void AddField(string name, string value) { m_Fields.Add(new KeyValuePair<string, string>(name, value)); }
		/// <summary>Adds an integer field.</summary>
		public void AddField(string name, int value) { AddField(name, value.ToString()); }
	}
}
