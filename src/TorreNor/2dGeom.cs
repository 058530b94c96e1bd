/*
 * 2D collision geometry. Box and Circle cache derived values, and CollisionClass offers static
 * intersection tests between segments, circles and boxes. Each test starts from
 * IntersectResult.noExist and sets a position when it finds a hit. The box-box test sets only
 * isExist. Segment tests are built on GetK, which returns a parameter k where 1 is segment1.start
 * and 0 is its end.
 */
using UnityEngine;

namespace TorreNor {
	/// <summary>
	/// Any two opposite corners are normalized so that start holds the minimums and end the
	/// maximums. Center, the four corners (top-left, top-right, bottom-left, bottom-right) and the
	/// four edges are then cached. The edges run clockwise: top, right, bottom, left.
	/// </summary>
	public struct Box {
	    
		public static readonly Box zero = new Box(Vector2.zero, Vector2.zero);
		
	    // box fix orientation, eg. start always left bottom, end - top right,
	    private Vector2 _start;
	    // box fix orientation, eg. start always left bottom, end - top right,
	    private Vector2 _end;
	    private Vector2 _center;
	    /// <summary>
	    /// These are arrays, so copies of a Box share them. A default Box, unlike zero, leaves them
	    /// null.
	    /// </summary>
	    private Vector2[] _corners;
	    private Segment[] _segments;
	    
	    public Box(Vector2 start, Vector2 end) {
	      this._start = new Vector2(Mathf.Min(start.x, end.x), Mathf.Min(start.y, end.y));
	      this._end = new Vector2(Mathf.Max(start.x, end.x), Mathf.Max(start.y, end.y));
	     
	      this._center = 0.5f * (this._start + this._end);
	      
	      this._corners = new Vector2[4];
	      Vector2 topLeft = new Vector2(this._start.x, this._end.y);
	      Vector2 topRight = new Vector2(this._end.x, this._end.y);
	      Vector2 bottomLeft = new Vector2(this._start.x, this._start.y);
	      Vector2 bottomRight = new Vector2(this._end.x, this._start.y);
	
	      this._corners[0] = topLeft;
	      this._corners[1] = topRight;
	      this._corners[2] = bottomLeft;
	      this._corners[3] = bottomRight;
	      
	      this._segments = new Segment[4];
	      this._segments[0] = new Segment(topLeft, topRight);
	      this._segments[1] = new Segment(topRight, bottomRight);
	      this._segments[2] = new Segment(bottomRight, bottomLeft);
	      this._segments[3] = new Segment(bottomLeft, topLeft); 
	    }
	
	    // start always left bottom, end - top right
	    public Vector2 start {
	      get {
	        return this._start;
	      }
	    }
	 
	
	    public Vector2 end {
	      get {
	        return this._end;
	      }
	    }
	    
	    public Vector2 center {
	      get {
	        return this._center;
	      }
	    }
	    
	    /// <summary>
	    /// Returns the cached array itself, so writing into it changes the corner getters but not
	    /// the cached segments.
	    /// </summary>
	    public Vector2[] corners {
	      get {
	        return this._corners;
	      }
	    }
	
	    public Vector2 topLeft {
	      get {
	        return _corners[0];
	      }
	    }
	
	    public Vector2 topRight{
	      get {
	        return _corners[1];
	      }
	    }
	
	    public Vector2 bottomLeft {
	      get {
	        return _corners[2];
	      }
	    }
	  
	    public Vector2 bottomRight{
	      get {
	        return _corners[3];
	      }
	    }
	    
	    public Segment[] segments {
	      get {
	        return this._segments;
	      }
	    }
	
	    public Segment top {
	      get {
	        return _segments[0];
	      }
	    }
	
	    public Segment right{
	      get {
	        return _segments[1];
	      }
	    }
	
	    public Segment bottom {
	      get {
	        return _segments[2];
	      }
	    }
	  
	    public Segment left {
	      get {
	        return _segments[3];
	      }
	    }
	    
	    /// <summary>
	    /// Bounds are inclusive, so points on an edge count as inside.
	    /// </summary>
	    public bool IsIn(Vector2 point) {
	      
	      return point.x >= this._start.x 
	        && point.x <= this._end.x
	          && point.y >= this._start.y 
	            && point.y <= this._end.y;
	    }
	}
	
	public struct Circle {
	    private Vector2 _center;
	    private float _radius;
	    /// <summary>
	    /// Cached so that the tests can compare squared distances without a square root.
	    /// </summary>
	    private float _sqrRadius;
	    
	    
	    public Circle (Vector2 center, float radius) {
	      
	      this._center = center;
	      this._radius = radius;
	      this._sqrRadius = radius * radius;
	    }
	    
	    
	    public Vector2 center {
	      get {
	        return this._center;
	      }
	    }
	
	    public float radius {
	      get {
	        return this._radius;
	      }
	    }
	    
	    public float sqrRadius {
	      get {
	        return this._sqrRadius;
	      }
	    }
	
	}
	
	
	//----------------------
	
	public class CollisionClass {
	    
	    
	    
	    /// <summary>
	    /// Solves segment1.end + k*(start - end) = segment2.end - t*(segment2.end - segment2.start)
	    /// by Cramer's rule. It returns -1 for parallel segments or when t is outside 0..1; k
	    /// itself is not range-checked. For (0,0)-(2,0) against (1,-1)-(1,1), the determinant is -4
	    /// and k = t = 0.5.
	    /// </summary>
	    private static float GetK(Segment segment1, Segment segment2) {
	      
	      float k = -1;
	      Vector2 a = segment1.start - segment1.end;
	      Vector2 c = new Vector2(segment2.end.x - segment2.start.x, segment2.end.y - segment2.start.y);
	      Vector2 d = new Vector2(segment2.end.x - segment1.end.x, segment2.end.y - segment1.end.y);
	      
	      float denominator = a.x * c.y - a.y*c.x;
	      if (denominator != 0) {
	  
	        Vector2 param = new Vector2(c.y * d.x - c.x*d.y, -a.y*d.x + a.x*d.y)/denominator;
	        if (param.y >= 0 && param.y <= 1) {
	      
	          k = param.x;
	        }
	      }
	      
	      return k;
	    }
	
	    public static IntersectResult GetIntersect(Segment segment1, Segment segment2) {
	      
	      IntersectResult res = IntersectResult.noExist;
	      float k = GetK(segment1, segment2);
	      // Because k weights start, k = 0.5 in the example gives (1,0).
	      if (k >= 0 && k <= 1) { 
	        res.position = k * segment1.start + (1 - k) * segment1.end;
	      }
	      
	      return res;
	    }
	    
	    // for ray, has wrong result. use specifical geometry
	    
	    public static IntersectResult GetIntersect(Segment segment, Circle circle) {
	      
	      // Solves |end + k*D - center|² = r² as a quadratic in k. Only the larger root, the
	      // crossing nearer start, is tested. A tangent (d == 0) counts as no hit.
	      IntersectResult res = IntersectResult.noExist;
	      
	      Vector2 D = new Vector2(segment.start.x - segment.end.x, segment.start.y - segment.end.y);
	      Vector2 F = new Vector2(segment.end.x - circle.center.x, segment.end.y - circle.center.y);
	      
	      float a = D.sqrMagnitude;
	      float b = 2*Vector2.Dot(D, F);
	      float c = F.sqrMagnitude - circle.sqrRadius;
	      float d = b*b - 4*a*c;
	      
	      if (d > 0) { 
	        float k = (-b + Mathf.Sqrt(d))/(2*a);
	        if (k >= 0 && k <= 1) { 
	          res.position = k * segment.start + (1 - k) * segment.end;
	        }
	      }
	      return res;
	    }
	    
	    public static IntersectResult GetIntersect(Circle circle, Segment segment) {
	      
	      IntersectResult res = IntersectResult.noExist;
	      
	      // Component 0 is used as a distance and component 1 as a parameter k. Below 0 the start
	      // point is checked, above 1 the end point, and in between the line distance and
	      // GetPoint(k).
	      Vector2 distanceK = segment.GetDistanceK(circle.center);
	      float distance = distanceK[0];
	      float k = distanceK[1];
	      
	      if (k < 0) {
	        
	        Vector2 centerNode = circle.center - segment.start;
	        if (centerNode.sqrMagnitude <= circle.sqrRadius) {
	          res.position = segment.start;
	        }
	        
	      } else if (k <= 1) {
	        
	        if (distance*distance <= circle.sqrRadius) {
	          res.position = segment.GetPoint(k);
	        }
	        
	      } else {
	        
	        Vector2 centerNode = circle.center - segment.end;
	        if (centerNode.sqrMagnitude <= circle.sqrRadius) {
	          res.position = segment.end;
	        }
	      }
	      
	      return res;
	    }
	    
	    public static IntersectResult GetIntersect(Circle circle1, Circle circle2) {
	      
	      IntersectResult res = IntersectResult.noExist;
	      Vector2 dir = circle1.center - circle2.center;
	      // The strict comparison means touching circles miss. The hit point lies on circle2's rim
	      // toward circle1; with equal centers, normalized is zero and the point is circle2's
	      // center.
	      if (dir.sqrMagnitude < (circle1.radius + circle2.radius) * (circle1.radius + circle2.radius)) {
	        res.position = circle2.center + circle2.radius * dir.normalized;
	      }      
	      
	      return res;
	    }
	    
	    // for ray, has wrong result. use specifical geometry
	    public static IntersectResult GetIntersect(Segment segment, Box box) {
	      
	      IntersectResult res = IntersectResult.noExist;
	      // A start inside the box returns at once.
	      if (box.IsIn(segment.start)) {
	 
	        res.position = segment.start;
	        return res;
	      }
	       
	      Vector2 dir = segment.end - segment.start;
	      float k = -1;
	      float tmpK = -1;
	      
	      // Only the vertical edge facing the x direction is tested (left when moving right), and
	      // likewise one horizontal edge for y. The smaller valid k is kept. For (0,0.5)-(2,0.5)
	      // against box (1,0)-(3,1), the left edge gives k = 0.5, and with dir.y 0 the reused tmpK
	      // keeps it, so the hit is (1,0.5).
	      if (dir.x > 0) {
	        
	        tmpK = GetK(segment, box.left);
	        
	      } else if (dir.x < 0) {
	        
	        tmpK = GetK(segment, box.right);
	      }
	      
	      if (tmpK >= 0 && tmpK <= 1) { 
	        k = tmpK;
	      }
	      
	      if (dir.y > 0) {
	        
	        tmpK = GetK(segment, box.bottom);
	        
	      } else if (dir.y < 0) {
	        
	        tmpK = GetK(segment, box.top);
	      }
	      
	      if (tmpK >= 0 && tmpK <= 1) {
	        if (k >= 0 && k <= 1) {
	          k = Mathf.Min(k, tmpK);
	        } else {
	          k = tmpK;
	        }
	      }
	      
	      if (k >= 0 && k <= 1) {
	        res.position = k * segment.start + (1 - k) * segment.end;
	      }
	      
	      return res;
	    }
	
	    public static IntersectResult GetIntersect(Box box1, Box box2) {
	      
	      IntersectResult res = IntersectResult.noExist;
	      
	      float xLenSum = box1.end.x - box1.start.x;
	      float yLenSum = box1.end.y - box1.start.y; 
	      
	      xLenSum += box2.end.x - box2.start.x;
	      yLenSum += box2.end.y - box2.start.y;
	      
	      Vector2 centerDelta = box2.center - box1.center;
	      // Boxes overlap when, on each axis, the center gap is at most half the summed sizes.
	      // Widths 2 and 4 overlap on x while |dx| <= 3.
	      res.isExist = Mathf.Abs(centerDelta.x) <= 0.5f * xLenSum && Mathf.Abs(centerDelta.y) <= 0.5f * yLenSum;
	      
	      return res;
	    }
	
	    public static IntersectResult GetIntersect(Circle circle, Box box) {
	      
	      IntersectResult res = IntersectResult.noExist;
	      
	      Vector2 distanceK0 = box.top.GetDistanceK(circle.center);
	      Vector2 distanceK1 = box.right.GetDistanceK(circle.center);
	      Vector2 distanceK2 = box.bottom.GetDistanceK(circle.center);
	      Vector2 distanceK3 = box.left.GetDistanceK(circle.center);
	      
	      // Every edge's distance component must be at most the radius, and negative values pass.
	      // Adjacent non-negative pairs choose a corner test, a single non-negative one chooses
	      // that edge's point, and otherwise the edge with the largest value gives the point.
	      if (distanceK0[0] <= circle.radius && distanceK1[0] <= circle.radius && distanceK2[0] <= circle.radius && distanceK3[0] <= circle.radius) {    
	        if (distanceK0[0] >= 0 && distanceK1[0] >= 0) {
	            Vector2 corner = circle.center - box.topRight;
	            if (corner.sqrMagnitude <= circle.sqrRadius)
	              res.position = box.topRight;
	            
	          
	        } else if (distanceK1[0] >= 0 && distanceK2[0] >= 0) {
	            Vector2 corner = circle.center - box.bottomRight;
	            if (corner.sqrMagnitude <= circle.sqrRadius)
	              res.position = box.bottomRight;
	            
	        } else if (distanceK2[0] >= 0 && distanceK3[0] >= 0) {
	            Vector2 corner = circle.center - box.bottomLeft;
	            if (corner.sqrMagnitude <= circle.sqrRadius)
	              res.position = box.bottomLeft;
	             
	        } else if (distanceK3[0] >= 0 && distanceK0[0] >= 0) {
	            Vector2 corner = circle.center -  box.topLeft;
	            if (corner.sqrMagnitude <= circle.sqrRadius)
	              res.position = box.topLeft;
	            
	          
	        } else if (distanceK0[0] >= 0) {
	            res.position = box.top.GetPoint(distanceK0[1]);
	        } else if (distanceK1[0] >= 0) {
	            res.position = box.right.GetPoint(distanceK1[1]);
	        } else if (distanceK2[0] >= 0) {
	            res.position = box.bottom.GetPoint(distanceK2[1]);
	        } else if (distanceK3[0] >= 0) {
	            res.position = box.left.GetPoint(distanceK3[1]);
	        
	        // process circle inside box
	        } else {
	          
	            float maxRaidus = distanceK0[0];
	            int maxIndex = 0;
	            if ( distanceK1[0] > maxRaidus) {
	              maxRaidus = distanceK1[0];
	              maxIndex = 1;
	            }
	            if ( distanceK2[0] > maxRaidus) {
	              maxRaidus = distanceK2[0];
	              maxIndex = 2;
	            }
	            if ( distanceK3[0] > maxRaidus) {
	              maxRaidus = distanceK3[0];
	              maxIndex = 3;
	            }
	                
	            switch(maxIndex) {
	              case 0:
	                res.position = box.top.GetPoint(distanceK0[1]);
	                break;
	              case 1:
	                res.position = box.right.GetPoint(distanceK1[1]);
	                break;
	              case 2:
	                res.position = box.bottom.GetPoint(distanceK2[1]);
	                break;
	              case 3:
	                res.position = box.left.GetPoint(distanceK3[1]);
	                break;
	            }
	        
	        }
	      }
	      
	      return res;
	    }
	}
	
}
