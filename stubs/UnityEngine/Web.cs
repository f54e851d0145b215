// Stand-in for the Unity engine: WWWForm and WWW, which post the form for real over HTTP.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

		public void AddField(string fieldName, string value)
		{
			fields.Add(new KeyValuePair<string, string>(fieldName, value));
		}

		public void AddField(string fieldName, int i)
		{
			AddField(fieldName, i.ToString());
		}
	}

	/// <summary>Posts the form (form-encoded) through the standard http_proxy setting; a coroutine that yields it resumes when done.</summary>
	public class WWW : CustomYieldInstruction
	{
		private static readonly HttpClient client = new HttpClient(new HttpClientHandler { UseProxy = true }) { Timeout = TimeSpan.FromSeconds(10) };
		private readonly Task task;

		public string error { get; private set; }
		public string data { get; private set; } = "";
		public override bool keepWaiting { get { return !task.IsCompleted; } }

		public WWW(string url, WWWForm form)
		{
			task = post(url, form);
		}

		private async Task post(string url, WWWForm form)
		{
			try
			{
				using HttpResponseMessage response = await client.PostAsync(url, new FormUrlEncodedContent(form.fields));
				data = await response.Content.ReadAsStringAsync();
				if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
			}
			catch (Exception e)
			{
				error = e.Message;
			}
		}
	}
}
