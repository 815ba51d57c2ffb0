// A plain stand-in for the game's server: the village map, facilities, development, bar, inn and bomb-dora workshop (jobs 11, 13-17); NewVillage.
using System;
using System.Collections.Generic;
using LitJson;

namespace GameServer
{
	static partial class Actions
	{
		static readonly Dictionary<string, Handler> s_MapActions = new Dictionary<string, Handler>
		{
		};
	}
}
