// A plain stand-in for the game's server: mail, unions and their board, achievements, player info and friends (jobs 27-31, 33, 34).
using System;
using System.Collections.Generic;
using LitJson;

namespace GameServer
{
	static partial class Actions
	{
		static readonly Dictionary<string, Handler> s_SocialActions = new Dictionary<string, Handler>
		{
		};
	}
}
