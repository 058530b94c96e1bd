/*
 * Models a horizontal platform on a grid: row y, spanning width cells from x, with a collision
 * segment along the bottom edge of that row. The constructor can register one path Node per cell.
 * Add keeps the static list all and seeds it on first use with fixed shelves and the Node start
 * and end nodes. Clear drops the list so that the next Add seeds it again.
 */
using UnityEngine;
using System.Collections.Generic;

public class Shelf {

    public int x;
    public int y;
    public int width;
    private TorreNor.Segment _collider;

    public static List<Shelf> all;

    public Shelf(int x, int y, int width, bool mustGenerateNodes) {

        this.x = x;
        this.y = y;
        this.width = width;

        // When this is true, each of the width cells gets a Node linked back to this shelf.
        if(mustGenerateNodes) {
            for (int i = 0; i < width; i++) {
                Node.Add(new Node(x + i, y, this));
            } 
        }

        // The segment runs from the left edge of cell x to the left edge of cell x + width, at the
        // bottom of row y. A width of 2 therefore covers two whole cells.
        this._collider = new TorreNor.Segment(new Vector2(PathClass.XToCellLeftX(this.x), PathClass.YToCellBottomY(this.y)),
                                           new Vector2(PathClass.XToCellLeftX(this.x + this.width), PathClass.YToCellBottomY(this.y)));
      }

    public Shelf(int x, int y, int width) : this (x, y, width, true) {
    }

    public override string ToString () {
        return "Shelf(x = " + this.x + ", y = " + this.y + ", width = " + this.width + ")";
    }

    public TorreNor.IntersectResult IsCollision(TorreNor.Circle circle) {

        TorreNor.IntersectResult res = TorreNor.IntersectResult.noExist;
        Vector2 circleCenter = circle.center;

        // Only circles centered on or above the line are tested, so anything below passes through.
        if(circleCenter.y >= this._collider.center.y) {
            res = TorreNor.CollisionClass.GetIntersect(circle, this._collider);
        }

        return res;
    }

    public TorreNor.IntersectResult IsCollision(TorreNor.Segment segment) {

        return TorreNor.CollisionClass.GetIntersect(segment, this._collider);
    }

    public static Shelf Add (Shelf shelf) {

        // The nested Add calls find all already set, so the seeding runs once per list.
        if(all == null) {
            all = new List<Shelf>();

            Shelf tmpShelf = Shelf.Add(new Shelf(2, 4, 1, false));
            Node.endNodes[0] = Node.Add(new Node(2, 4, tmpShelf));

            tmpShelf = Shelf.Add(new Shelf(2, 6, 1, false));
            Node.endNodes[1] = Node.Add(new Node(2, 6, tmpShelf));

            // This end node at (1,2) is attached to the shelf at (2,6), the last one created.
            Node.endNodes[2] = Node.Add(new Node(1, 2, tmpShelf));

            tmpShelf = Shelf.Add(new Shelf(11, 2, 2, false));
            Node.Add(new Node(11, 2, tmpShelf));
            Node.startNodes[0] = Node.Add(new Node(12, 2, tmpShelf));

            tmpShelf = Shelf.Add(new Shelf(11, 4, 2, false));
            Node.Add(new Node(11, 4, tmpShelf));
            Node.startNodes[1] = Node.Add(new Node(12, 4, tmpShelf));

            tmpShelf = Shelf.Add(new Shelf(11, 6, 2, false));
            Node.Add(new Node(11, 6, tmpShelf));
            Node.startNodes[2] = Node.Add(new Node(12, 6, tmpShelf));


        }

        // The caller's shelf comes after the seeded ones.
        all.Add(shelf);

        return shelf;
    }

    public static void Clear () {
        if(all != null) {
            for (int i = 0; i < all.Count; i++) { 
                all[i] = null;
            }
            all = null;
        }
    }

}
