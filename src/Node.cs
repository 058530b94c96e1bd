/*
 * Builds a directed path graph over the grid points of shelves. Each Node keeps, in shelfNodes[k],
 * the nodes one step before it on a route, so following those links leads back to endNodes[k]. Add
 * collects nodes into the static list all. Analyze sorts them by x and runs a left-to-right pass
 * for routes 0 to 2. It then adds two shelves at x -1 and runs a right-to-left pass for route 3,
 * which starts at (11,4). Clear drops the list so a new level can be built.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Node {
	public int x, y;
	public Shelf shelf;
	public bool isBusy;
	/// <summary>
	/// One predecessor list per route: indexes 0 to 2 match endNodes[0..2], and index 3 holds the
	/// reverse route.
	/// </summary>
	public List<Node>[] shelfNodes = new List<Node>[] {new List<Node>(), new List<Node>(), new List<Node>(), new List<Node>()};

	public const int START_COUNT = 3;
	public const int END_COUNT = 3;
	/// <summary>
	/// Only slots 3 and 4 are set in this class, by Analyze.
	/// </summary>
	public static Node[] startNodes = new Node[5];
	public static Node[] endNodes = new Node[4];

	public Node(int x, int y, Shelf shelf) {
		this.x = x;
		this.y = y;
		this.shelf = shelf;
		this.isBusy = false;
	}

	public override string ToString() {
		return "Node(x = " + x + ", y = " + y + ")";
	}

	static public List<Node> all = null;

	/// <summary>
	/// Orders by x only, ascending; nodes with equal x have no set order, because List.Sort is not
	/// stable.
	/// </summary>
	class CompareNode : IComparer<Node> {
		public int Compare(Node x, Node y) {
			return x.x - y.x; 
		}
	}

	/// <summary>
	/// Creates the list on first use, so Add may follow Clear.
	/// </summary>
	static public Node Add(Node node) {
		if (all==null) {
			all = new List<Node>();
		}
		all.Add(node);
		return node;
	}

	public static void Sort()
	{
		all.Sort(new CompareNode());
	}

	/// <summary>
	/// On the same shelf, or into a node at x 12, the only step is one cell right on the same row.
	/// Otherwise the step goes to another shelf and needs the start x in 1..10. Rows 2 apart allow
	/// a 1 to 2 cell step right, rows 1 apart or the same row allow 2 to 3, and one row up also
	/// allows 1. For example, (3,5) to (5,7) passes, but (3,5) to (4,5) on another shelf fails.
	/// </summary>
	static bool CanMoveFromNextNode(Node currentNode, Node nextNode) {
		if (currentNode.shelf==nextNode.shelf ||
			nextNode.x==12) {
			return (currentNode.y==nextNode.y && currentNode.x==nextNode.x-1);
		} else if (currentNode.x>=1 && currentNode.x<11) {
			return (((currentNode.y==nextNode.y-2 &&
			(currentNode.x==nextNode.x-1 || currentNode.x==nextNode.x-2)) ||
			(currentNode.y==nextNode.y-1 &&
			(currentNode.x==nextNode.x-1 || currentNode.x==nextNode.x-2 || currentNode.x==nextNode.x-3)) ||
			(currentNode.y==nextNode.y &&
			(currentNode.x==nextNode.x-2 || currentNode.x==nextNode.x-3)) ||
			(currentNode.y==nextNode.y+1 &&
			(currentNode.x==nextNode.x-2 || currentNode.x==nextNode.x-3)) ||
			(currentNode.y==nextNode.y+2 &&
			(currentNode.x==nextNode.x-1 || currentNode.x==nextNode.x-2))));
		} else {
			return false;
		}
	}

	/// <summary>
	/// Mirror of CanMoveFromNextNode that steps left. It has no x 12 case, and the start x must be
	/// 3 or more.
	/// </summary>
	static bool CanMoveFromNextNodeReverse(Node currentNode, Node nextNode) {
		if (currentNode.shelf==nextNode.shelf) {
			return (currentNode.y==nextNode.y && currentNode.x==nextNode.x+1);
		} else if (currentNode.x>=3) {
			return (((currentNode.y==nextNode.y-2 &&
			(currentNode.x==nextNode.x+1 || currentNode.x==nextNode.x+2)) ||
			(currentNode.y==nextNode.y-1 &&
			(currentNode.x==nextNode.x+1 || currentNode.x==nextNode.x+2 || currentNode.x==nextNode.x+3)) ||
			(currentNode.y==nextNode.y &&
			(currentNode.x==nextNode.x+2 || currentNode.x==nextNode.x+3)) ||
			(currentNode.y==nextNode.y+1 &&
			(currentNode.x==nextNode.x+2 || currentNode.x==nextNode.x+3)) ||
			(currentNode.y==nextNode.y+2 &&
			(currentNode.x==nextNode.x+1 || currentNode.x==nextNode.x+2))));
		} else {
			return false;
		}
	}

	/// <summary>
	/// Needs all to be filled and endNodes[0..2] to be set beforehand; they are read here, not set.
	/// </summary>
	public static void Analyze() {
		Sort();
		for (int i=0; i<all.Count; i++) {
			Node currNode = all[i];
			bool[] hasLenthPath = new bool[Node.END_COUNT];
			for (int k=0; k<Node.END_COUNT; k++) {
				// A node takes part in route k only if it is that route's end or already has a
				// predecessor; the sort by x makes every left neighbour processed first.
				hasLenthPath[k] = currNode==endNodes[k] || currNode.shelfNodes[k].Count>0;
			}
			List<Shelf>[] busy = new List<Shelf>[Node.END_COUNT];
			for (int k=0; k<Node.END_COUNT; k++) busy[k] = new List<Shelf>();
			for (int j=i+1; j<all.Count; j++) {
				Node nextNode = all[j];
				if (CanMoveFromNextNode(currNode, nextNode)) {
					for (int k=0; k<Node.END_COUNT; k++) {
						// busy lets a node link into at most one node per target shelf, the first
						// reachable one in sort order. The removal keeps one predecessor per
						// shelf: a later, further-right node of the same shelf replaces the
						// earlier one.
						if (hasLenthPath[k] && busy[k].Contains(nextNode.shelf)==false) {
							for (int l=nextNode.shelfNodes[k].Count-1; l>=0; l--) {
								Node node = nextNode.shelfNodes[k][l];
								if (node.shelf==currNode.shelf) {
									nextNode.shelfNodes[k].Remove(node);
								}
							}
							nextNode.shelfNodes[k].Add(currNode);
							busy[k].Add(nextNode.shelf);
						}
					}
				}
			}
		}

		// These shelves add entry points at x -1; after sorting again, the loop below records the
		// nodes at (-1,4) and (-1,6) as startNodes[3] and startNodes[4].
		Shelf s3 = new Shelf(-1, 4, 4);
		Shelf s4 = new Shelf(-1, 6, 4);
		Shelf.Add(s3);
		Shelf.Add(s4);
		Sort();
		// Runs from high x to low, so route 3 grows leftward from (11,4), which is stored as
		// endNodes[3]. Here the same-shelf removal keeps the leftmost node of each shelf.
		for (int i=all.Count-1; i>=0; i--) {
			Node currNode = all[i];
			if (endNodes[0]==currNode ||
					endNodes[1]==currNode ||
					endNodes[2]==currNode) continue;
			if (currNode.x==11 && currNode.y==4) endNodes[3] = currNode;
			if (currNode.x==-1 && currNode.y==4) startNodes[3] = currNode;
			if (currNode.x==-1 && currNode.y==6) startNodes[4] = currNode;
			bool hasLenthPath = (currNode.x==11 && currNode.y==4) || currNode.shelfNodes[3].Count>0;
			List<Shelf> busy = new List<Shelf>();
			for (int j=i-1; j>=0; j--) {
				Node nextNode = all[j];
				if (CanMoveFromNextNodeReverse(currNode, nextNode)) {
					if (hasLenthPath && busy.Contains(nextNode.shelf)==false) {
						for (int l=nextNode.shelfNodes[3].Count-1; l>=0; l--) {
							Node node = nextNode.shelfNodes[3][l];
							if (node.shelf==currNode.shelf) {
								nextNode.shelfNodes[3].Remove(node);
							}
						}
						nextNode.shelfNodes[3].Add(currNode);
						busy.Add(nextNode.shelf);
					}
				}
			}
		}
	}

	/// <summary>
	/// Entries are set to null before the list itself is dropped; after this, Sort and Analyze fail
	/// until Add is called again.
	/// </summary>
	static public void Clear() {
		if (all!=null) {
			for (int i=0; i<all.Count; i++) {
				all[i] = null;
			}
			all = null;
		}
	}
}
