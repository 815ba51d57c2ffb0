// A plain stand-in for the game's server: news and period events, options, SNS, serial code, magic stones, the shop (jobs 12, 35-40).
using System;
using System.Collections.Generic;
using LitJson;

namespace GameServer
{
	static partial class Actions
	{
		static readonly Dictionary<string, Handler> s_MenuActions = new Dictionary<string, Handler>
		{
		};
	}
}
