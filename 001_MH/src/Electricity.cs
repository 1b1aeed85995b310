/*
 * Draws a flickering lightning bolt with a LineRenderer. Two random zigzag shapes are built as
 * linked lists of points along local Z, from 0 to _maxLength. Each frame the line morphs from the
 * first shape to the second, and every _pulseTime the second becomes the first and a new second
 * shape is built. The points are mapped onto the segment from the start to the end position, and
 * the line is cut at that distance. Nothing draws until Show or the public Generate has built both
 * shapes.
 */
using System;
using UnityEngine;

public class Electricity : MonoBehaviour
{
	class PointNode 
	{
		public Vector3 position;
		public PointNode next;
	}

	[SerializeField]
    int _detalizationLevel = 4;	
    [SerializeField]
    int _loopCount = 40;	
    [SerializeField]
    float _displacement = 0.5f;
    [SerializeField]
    float _pulseTime = 0.5f;
    [SerializeField]
    float _maxLength = 200;
    [SerializeField]
    float _levelVisiblityLength = 10;
    [SerializeField]
    float _textureSpeed = 10f;

	LineRenderer _lineRenderer;
	int _pointsCount;
	int _pointsPerLoop;
	PointNode _startPoint1;
	PointNode _startPoint2;
	float _time;
	public Vector3 _startPosition;
	Vector3 _endPosition;
    Camera _camera;
    float _textureScale = 1;
    float _textureOffset = 0;

    Transform _shootPoint;

    void Awake()
    {
        _camera = Camera.main;
    }

	// Use this for initialization
	void Start ()
    {
        _pointsPerLoop = Mathf.RoundToInt(Mathf.Pow(2, _detalizationLevel));
		_lineRenderer = GetComponent<LineRenderer>();

        _textureScale = _lineRenderer.material.mainTextureScale.x;
        _textureOffset = UnityEngine.Random.value;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(_startPoint1 == null || _startPoint2 == null) return;
		_time += Time.unscaledDeltaTime * MH.BulletTime.BulletFXTimeScale;

		UpdateRenderer();

		if(_time >= _pulseTime)
		{
			_time = 0;
			// The shape just reached becomes the new starting one, so the morph continues without
			// a jump.
			_startPoint1 = _startPoint2;
			Generate(_startPosition, _endPosition, ref _startPoint2);
		}
	}

	public void Generate(Vector3 startPosition, Vector3 endPosition)
	{
		_startPosition = startPosition;
		_endPosition = endPosition;

		Generate(startPosition, endPosition, ref _startPoint1);
		Generate(startPosition, endPosition, ref _startPoint2);
	}

	void Generate(Vector3 startPosition, Vector3 endPosition, ref PointNode startPoint)
	{
		startPoint = new PointNode()
		{
			position = Vector3.zero,                        
		};
		var currentNode = startPoint;
		// Straight base: with a _loopCount of 40 and a _maxLength of 200, nodes sit at z 0, 5,
		// ..., 200.
		for(int i = 1; i <= _loopCount; i++)
		{
			var node = new PointNode()
			{
                position = new Vector3(0, 0, _maxLength * (i/(float)_loopCount)),                        
			};
			currentNode.next = node;
			currentNode = node;
		}

		// The nodes lie along local +Z; this turns them toward the end, as UpdateRenderer does.
		var rotation = Quaternion.LookRotation(endPosition - startPosition);
		PointNode node_ = startPoint;
		while(node_ != null && node_.next != null)
		{
			var cur = node_.next;

            int level = 1;
            float k = 1f;
            float k1 = 1f;
            if (k < 0 && k1 < 0)
            {
                node_ = node_.next;
            }
            else { 
            if (k >= 0 && k1 >= 0)
            {
                var _d1 = Vector3.Distance(startPosition + rotation * node_.position, _camera.transform.position);
                var _d2 = Vector3.Distance(startPosition + rotation * cur.position, _camera.transform.position);
                // Subdivision depth shrinks with distance from the camera: with a
                // _levelVisiblityLength of 10, a nearest distance of 25 gives level 3.
                level = Mathf.CeilToInt(Mathf.Min(_d1, _d2) / _levelVisiblityLength);
            }
			// Continues from the returned original end, skipping the points just inserted.
			node_ = RecursiveDetalization(node_, cur, level);
            }
		}
	}

	PointNode RecursiveDetalization(PointNode p1, PointNode p2, int level)
	{
		// Each call inserts a midpoint until level passes _detalizationLevel; starting at level 3
		// with 4 as the limit, a segment gains 3 points, and at level 5 or more it stays straight.
		if(level > _detalizationLevel)
		{
			return p2;
		}
		var node = new PointNode();
		// The offset is random within a sphere whose radius halves per level: a displacement of
		// 0.5 at level 3 gives 0.0625.
		node.position = ((p1.position + p2.position) / 2.0f) + (UnityEngine.Random.insideUnitSphere * _displacement / (1 << level));
		node.next = p2;
		p1.next = node;
		RecursiveDetalization(p1, node, level + 1);
		RecursiveDetalization(node, p2, level + 1);
		return p2;
	}

	public void Show(Transform shootPoint, Vector3 endPosition)
	{
        // Generate measures distances to this camera, so it is looked up again if none was cached.
        if (_camera == null)
        {
            _camera = Camera.main;
        }
        
		if(_startPoint1 == null || _startPoint2 == null)
		{
			// Shapes are built only on the first call; later calls move the endpoints and reuse
			// the stored local shapes.
			Generate(shootPoint.position, endPosition);
		}
		_startPosition = shootPoint.position;
		_endPosition = endPosition;

		transform.position = shootPoint.position;
        // Kept so UpdateRenderer follows the shoot point every frame.
        _shootPoint = shootPoint;
	}

	void UpdateRenderer()
	{
        if (_shootPoint != null)
        {
            _startPosition = _shootPoint.position;
        }
		var p1 = _startPoint1;
		var p2 = _startPoint2;

        float distance = Vector3.Distance(_startPosition, _endPosition);

		// Both lists are walked in step, so only as many vertices as the shorter one reaches are
		// drawn.
		int count = Math.Min(PointsCount(p1, distance), PointsCount(p2, distance));

		if(_pointsCount != count)
		{
			_pointsCount = count;
			_lineRenderer.SetVertexCount(count);
		}

		var rotation = Quaternion.LookRotation(_endPosition - _startPosition);
		// This matrix turns local +Z into the start-to-end direction, in world units measured from
		// the start position.
		var matrix = Matrix4x4.TRS(_startPosition, rotation, Vector3.one);
		
		// Runs from 0 to 1 over a pulse and drives the Slerp between the two shapes.
		var timeFactor = _time / _pulseTime;
		for(int i = 0; i < count; i ++)
		{
			var v1 = p1.position;
			var v2 = p2.position;
			var pos = matrix.MultiplyPoint3x4(Vector3.Slerp(v1, v2, timeFactor));
			_lineRenderer.SetPosition(i, pos);

			p1 = p1.next;
			p2 = p2.next;
		}
        _textureOffset += _textureSpeed * Time.unscaledDeltaTime;
        _lineRenderer.material.mainTextureOffset = new Vector2(_textureOffset, 1);
        // Texture repeat follows the visible length: a scale of 1 at a distance of 100 out of 200
        // becomes 0.5.
        _lineRenderer.material.mainTextureScale = new Vector2(_textureScale*(distance/_maxLength), 1);
	}

	int PointsCount(PointNode startPoint)
	{
		var count = 1;
		var node = startPoint;
		while(node.next != null)
		{
			count ++;
			node = node.next;
		}
		return count;
	}

    int PointsCount(PointNode startPoint, float distance)
    {
        // Counts up to and including the first node at or past the distance: nodes at z 0, 5, 10
        // and 15 with a distance of 12 give 4.
        var count = 1;
        var node = startPoint;
        while (node.next != null && node.position.z < distance)
	    {
		    count ++;
		    node = node.next;
	    }
	    return count;
    }

    void Synchronize()
    {
        var node1 = _startPoint1;
        var next1 = _startPoint1.next;
        var node2 = _startPoint2;
        var next2 = _startPoint2.next;
        for (; node1 != null && next1 != null && node2 != null && next2 != null; node1 = next1, next1 = node1.next, node2 = next2, next2 = node2.next)
        {
            if (Math.Abs(next1.position.z - next2.position.z) <= 0.0001f)
                continue;
            var len1 = Vector3.Distance(node1.position, next1.position);
            var len2 = Vector3.Distance(node2.position, next2.position);

            if (next1.position.z < next2.position.z)
            {
                var mid1 = new PointNode();
                mid1.position = Vector3.Lerp(node2.position, next2.position, len1 / len2);
                mid1.next = next2;
                node2.next = mid1;
                next2 = mid1;
            }
            else
            {
                var mid2 = new PointNode();
                mid2.position = Vector3.Lerp(node1.position, next1.position, len2 / len1);
                mid2.next = next1;
                node1.next = mid2;
                next1 = mid2;
            }
        }
    }

	int IndexOf(int loop, int level, int index)
	{
		return (loop * _pointsPerLoop + 1) << (_detalizationLevel - level + index);
	}
}
