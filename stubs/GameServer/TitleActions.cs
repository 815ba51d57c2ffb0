// A plain stand-in for the game's server: the title's data link, maintenance, app update and service close (jobs 3, 5, 7, 41).
using System;
using System.Collections.Generic;
using LitJson;

namespace GameServer
{
	static partial class Actions
	{
		static readonly Dictionary<string, Handler> s_TitleActions = new Dictionary<string, Handler>
		{
		};
	}
}
