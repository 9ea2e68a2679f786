/*
 * A named message carries a sender, an optional content object and a lazily created string-keyed
 * map of extra values, and Send passes it to MessageCenter. The indexer setter is the only path
 * that writes the map, so Add and both merging constructors overwrite duplicate keys instead of
 * throwing.
 */
using System.Collections;
using System.Collections.Generic;

public class Message : IEnumerable<KeyValuePair<string,object> >
{

	Dictionary<string,object> dicDatas;

	public string Name{ get; private set;}
	public object Sender{ get; private set; }
	public object Content{ get; set; }

	public Message(string name,object sender)
	{
		Name = name;
		Sender = sender;
		Content = null;
	}
	
	public Message(string name,object sender,object content)
	{
		Name = name;
		Sender = sender;
		Content = content;
	}

	/// <summary>
	/// Only arguments that are Dictionary&lt;string,object&gt; are merged; anything else is
	/// skipped, and later dictionaries overwrite earlier keys.
	/// </summary>
	public Message(string name,object sender,object content,params object[] _dicParams)
	{
		Name = name;
		Sender = sender;

		Content = content;

		if(_dicParams != null)
		{
			foreach (object dicParam in _dicParams)
			{
				Dictionary<string,object> dic = dicParam as Dictionary<string,object>;
				if (dic == null)
					continue;
				foreach (var param in dic) 
				{
					this[param.Key] = param.Value;
				}
			}
		}
	}

	/// <summary>
	/// Entries go into this message's own map, so later adds or removes leave the source untouched.
	/// </summary>
	public Message(Message message)
	{
		Name = message.Name;
		Sender = message.Sender;

		Content = message.Content;

		if (message.dicDatas != null)
		{
			foreach (var param in message.dicDatas) 
			{
				this[param.Key] = param.Value;
			}
		}
	}
	
	public object this[string key]
	{
		get
		{
			// A missing key and a map never created both read as null, the same as a stored null.
			if(dicDatas == null || !dicDatas.ContainsKey(key))
				return null;

			return dicDatas[key]; 
		}
		set
		{
			if(dicDatas == null)
				dicDatas = new Dictionary<string, object>();
			
			if(dicDatas.ContainsKey(key))
			{
				dicDatas[key] = value;
			}
			else
			{
				dicDatas.Add (key,value);
			}
		}
	}

	public IEnumerator<KeyValuePair<string,object>> GetEnumerator()
	{
		// A message with no extra values enumerates as empty.
		if (dicDatas == null)
			yield break;
		foreach (var item in dicDatas) {
			yield return item;
		}
	}

	IEnumerator IEnumerable.GetEnumerator(){
		return GetEnumerator();
	}

	public void Add(string key,object value)
	{
		this [key] = value;
	}
	public void Remove(string key)
	{
		if(dicDatas != null && dicDatas.ContainsKey(key))
		{
			dicDatas.Remove (key);
		}
	}

	public void Send()
	{
		MessageCenter.mInstance.SendMessage (this);
	}

}
