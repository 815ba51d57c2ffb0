/// <summary>
/// Searches outward from a map cell, in the four grid directions, for a cell whose develop flag is
/// set. MakeRoot builds the root node, which holds the map size, the map data and the visited
/// record that every node reaches through its root field.
/// </summary>
public class MapAdjacentCheck
{
    int x;
    int y;
	MapAdjacentCheck[] child;
	
	MapAdjacentCheck root;
	int mx;
	int my;
	VillageMapData map_data;
	/// <summary>
	/// Keyed by row y and holding the last x checked in that row, so only that one x per row is
	/// skipped later.
	/// </summary>
	System.Collections.Generic.Dictionary<int, int> check = new System.Collections.Generic.Dictionary<int, int>();
	
	public MapAdjacentCheck (int _x, int _y, MapAdjacentCheck _root)
	{
		x = _x;
		y = _y;
		child = null;
		root = _root;
	}
	
	public static MapAdjacentCheck MakeRoot (int _x, int _y, int _mx, int _my, VillageMapData _map_data)
	{
		MapAdjacentCheck r = new MapAdjacentCheck(_x, _y, null);
		r.root = r;
		r.mx = _mx;
		r.my = _my;
		r.map_data = _map_data;
		
		return r;
	}

	void CreateChild ()
	{
		child = new MapAdjacentCheck[4];
		
		child[0] = new MapAdjacentCheck(x, y - 1, root);
		child[1] = new MapAdjacentCheck(x, y + 1, root);
		child[2] = new MapAdjacentCheck(x - 1, y, root);
		child[3] = new MapAdjacentCheck(x + 1, y, root);
	}
	public bool ExecuteCheck (int _depth)
	{
		if (_depth < 0) return false;
		if (_depth == 0)
		{
			return Check(x, y);
		}
		
		// Depth 1 checks this cell and its four neighbours, then the same from each neighbour, so
		// it reaches two steps away; depth d reaches d+1 steps.
		return CheckAdjacent(_depth);
	}
	
	
	bool CheckAdjacent (int _depth)
	{
		if (_depth < 0) return false;
        if (Check(x, y))
        {
            return true;
        }
		
        if (Check(x, y - 1))
        {
            return true;
        }
        if (Check(x, y + 1))
        {
            return true;
        }

        if (Check(x - 1, y))
        {
            return true;
        }
        if (Check(x + 1, y))
        {
            return true;
        }

        return CheckChild(_depth - 1);
    }
	
	bool CheckChild (int _depth)
	{
		if (_depth < 0) return false;
		CreateChild();
		for (int i = 0; i < 4; ++i)
		{
			if (child[i].CheckAdjacent(_depth))
			{
				return true;		
			}
		}
		return false;
	}
	bool Check (int _x, int _y)
	{
		if (_x < 0 || _x >= root.mx) return false;
		if (_y < 0 || _y >= root.my) return false;
			
		// 既にチェック済みな地形情報だったら再チェックしない
		int saved_x = 0;
        if (root.check.TryGetValue(_y, out saved_x))
		{
			if (_x == saved_x) return false;
		}
		
		// The cell is recorded before its flag is read, so checking it again returns false even
		// when its flag is set.
		root.check[_y] = _x;
		return root.map_data.GetDevelopFg(_x, _y);
	}
	
}
