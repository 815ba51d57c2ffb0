// A plain stand-in for the game's server: trade, gacha, weapon enhancement, corps and support, inventory (jobs 18-21, 32); NewArmy.
using System;
using System.Collections.Generic;
using LitJson;

namespace GameServer
{
	static partial class Actions
	{
		static readonly Dictionary<string, Handler> s_WeaponActions = new Dictionary<string, Handler>
		{
		};
	}
}
