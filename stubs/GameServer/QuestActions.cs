// A plain stand-in for the game's server: solo quests, raids, arena, corps missions and expeditions (jobs 22-26).
using System;
using System.Collections.Generic;
using LitJson;

namespace GameServer
{
	static partial class Actions
	{
		static readonly Dictionary<string, Handler> s_QuestActions = new Dictionary<string, Handler>
		{
		};
	}
}
