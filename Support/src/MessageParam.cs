/*
 * Holds one named, typed value of a command packet, and finds a parameter in a list by name,
 * ignoring case.
 */
using System;
using System.Collections.Generic;

namespace Support
{
	public partial class IP
	{
		public class MessageParam
		{
			public string name;
			public MessageParamType type;
			public object value;

			public MessageParam(string Name, MessageParamType Type, object Value)
			{
				name = Name;
				type = Type;
				value = Value;
			}

			public static MessageParam GetParamFromList(List<MessageParam> Params, string ParamName)
			{
				foreach (MessageParam param in Params)
				{
					// The first match wins; the method returns null when no name matches.
					if (string.Compare(param.name, ParamName, true) == 0)
					{
						return param;
					}
				}

				return null;
			}

			public override string ToString()
			{
				return name;
			}
		}
	}
}
