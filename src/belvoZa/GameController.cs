/*
 * Drives a sliding and rotating tile puzzle from touch input. A touch that begins on a cell inside
 * the visible cellsInLine by cellsInLine field records its line and column. A drag picks an axis
 * and moves that line together with a companion line lying cellsInLine lines away; on release,
 * moveCells snaps both to the grid and rewrites each cell's line or column numbers. A tap without
 * a drag turns every cell that shares the tapped cell's name, while replaceCell, called from
 * outside during a drag, wraps cells from one end of the moving lines to the other and tracks this
 * in offset. After each snap or rotation, endOfLevel checks the visible cells, and a solved board
 * runs the reward and menu sequence.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Analytics;

namespace belvoZa {
	
	
public class GameController : MonoBehaviour
{
	/// <summary>
	/// Camera tagged CellsCamera, used both to hit-test touches and to turn pixel drags into world
	/// units through its orthographic size.
	/// </summary>
	private Camera cellsCamera;
	/// <summary>
	/// None until a drag passes the 2-pixel threshold in setTypeOfMoving, then fixed as Horizontal
	/// or Vertical for the rest of the gesture.
	/// </summary>
	private TypeOfMoving typeOfMoving;
	/// <summary>
	/// The touch being followed; Update replaces it only while the first touch has the same finger
	/// id.
	/// </summary>
	private Touch mainTouch;
	/// <summary>
	/// Set while a snap or rotation animates and after the level is solved; Update returns early
	/// while it is true, except for the back key.
	/// </summary>
	public bool ignoreAllTouches;
	/// <summary>
	/// True while moveCells animates the snap, so replaceCell leaves the lists alone while they are
	/// moved into place.
	/// </summary>
	private bool mustNotReplace;
	/// <summary>
	/// Cells of the dragged line, sorted by the index along that line so list order matches screen
	/// order.
	/// </summary>
	private List<Transform> listOfMovingCells = new List<Transform>();
	/// <summary>
	/// The companion line cellsInLine lines away, moved by the same amounts so it keeps its
	/// distance from the dragged line.
	/// </summary>
	private List<Transform> listOfMovingCells_2 = new List<Transform>();
	/// <summary>
	/// Marks the gesture as finished so later Moved and Ended phases do nothing; cleared when the
	/// next touch begins.
	/// </summary>
	private bool ended;
	/// <summary>
	/// Lets endOfLevelConfirmed run its reward only once, even when several rotation coroutines
	/// finish on a solved board.
	/// </summary>
	private bool levelEnded;
	/// <summary>
	/// -1 means the touch did not start on a cell inside the visible field; raycast sets both to
	/// values in 1..cellsInLine.
	/// </summary>
	private int lineNum;
	private int columnNum;
	public float speed = 0.02f;
	/// <summary>
	/// A drag step whose world-space length exceeds this is dropped in moving, not clamped.
	/// </summary>
	public float maxSpeed = 2f;
	private float rotationSpeed = 20f;
	public bool canRotate;
	public bool canMove;
	[HideInInspector]
	public float cellSize = 3.41f;
	public int cellsInLine = 3;
	//visible cell field in [lineNum, columnNum]; y - vertical, x - horizontal
	//cell field:
	//first cells in lines are in places
	//initial value = 0
	//value inc after moving/decreasing cells down or right
	//value dec after moving/decreasing cells up or left
	private int offset;
	/// <summary>
	/// Bones granted on completion; the analytics event reports the current count plus this amount
	/// before it is added.
	/// </summary>
	private int bonesCountForLevelReached = 20;
	/// <summary>
	/// Position of the dragged line's first cell when the axis was chosen; moveCells measures the
	/// final displacement from it.
	/// </summary>
	private Vector3 firstCellStartPosition = Vector3.zero;
	private SocialShareComponent socialShareComponent;

	private Bones bonesScript;
	
	/// <summary>
	/// Caches the scene objects used later; the active scene's name must parse as the level number,
	/// or Convert.ToInt32 throws.
	/// </summary>
	void Start()
	{
		bonesScript = FindObjectOfType<Bones>();
		cellsCamera = GameObject.FindGameObjectWithTag("CellsCamera").GetComponent<Camera>();
		socialShareComponent = GetComponent<SocialShareComponent>();

		int levelNum = System.Convert.ToInt32(SceneManager.GetActiveScene().name);

		if (levelNum != 1 && levelNum != 2) {
			//Show ads
			switch (Random.Range(0,3)) {
				case 0:
					FindObjectOfType<MyAdvertisement>().ShowInterstitial();
					break;
				case 1:
					if (!Achievements.GameRated())
					{
						GameObject _canvasRate = Resources.Load("Prefabs/CanvasRateUs") as GameObject;
						Instantiate(_canvasRate, Vector3.zero, Quaternion.identity);
					}
					break;
			}
		}
	}

	void Update()
	{
		// On mobile, Escape is the device back button; it leaves for level selection even while
		// touches are ignored.
		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
		{
			if (Input.GetKeyDown(KeyCode.Escape))
			{
				if (SoundsControll.Instance)
				{
					SoundsControll.Instance.PlayButton();
				}

				StartCoroutine(loadSelectLevelScene());
				return;
			}
		}
		if (ignoreAllTouches)
		{
			return;
		}

		if (Input.touchCount > 0)
		{
			// Only a first touch whose finger id matches the stored one replaces mainTouch; a
			// default Touch has fingerId 0.
			if (mainTouch.fingerId == Input.GetTouch(0).fingerId)
			{
				mainTouch = Input.GetTouch(0);
			}

			switch (mainTouch.phase)
			{
				case TouchPhase.Began:
					// Each new touch starts a fresh gesture: direction, lists, offset and the
					// ended flag are cleared before hit-testing.
					resetValues();
					raycast();
					break;
				case TouchPhase.Moved:
					if (canMove)
					{
						// Nothing is dragged when the touch began off the field or the gesture has
						// already finished.
						if (lineNum == -1 || columnNum == -1 || ended) break;
						// Early Moved frames only try to choose an axis; movement starts on the
						// first frame after one is chosen.
						if (typeOfMoving == TypeOfMoving.None)
						{
							initMoving();
						}
						else
						{
							moving();
						}
					}
					break;
				case TouchPhase.Ended:
					// endOfMoving decides between rotating, snapping and simply finishing the
					// gesture.
					if (!ended)
					{
						endOfMoving();
					}
					break;
			}
		}
	}

	void resetValues()
	{
		typeOfMoving = TypeOfMoving.None;
		lineNum = columnNum = -1;
		offset = 0;
		listOfMovingCells.Clear();
		listOfMovingCells_2.Clear();
		ended = false;
	}

	void raycast()
	{
		// Casts a 2D ray from the touch point; cells outside the 1..cellsInLine square, such as
		// copies around the field, are not selectable and leave lineNum and columnNum at -1.
		Ray ray = cellsCamera.ScreenPointToRay(mainTouch.position);
		var hit = Physics2D.Raycast(ray.origin, ray.direction);
		if (hit)
		{
			if (hit.transform.tag == "Cell")
			{
				CellInfo _curCell = hit.transform.GetComponent<CellInfo>();
				if (_curCell.curHLineNum <= cellsInLine && _curCell.curHLineNum > 0 && _curCell.curVLineNum <= cellsInLine && _curCell.curVLineNum > 0)
				{
					lineNum = _curCell.curHLineNum;
					columnNum = _curCell.curVLineNum;
				}
			}
		}
	}

	/// <summary>
	/// Leaves typeOfMoving at None when this frame's drag is under 2 pixels, so initMoving retries
	/// on the next Moved frame; otherwise the larger axis wins, and a tie goes to Vertical.
	/// </summary>
	void setTypeOfMoving()
	{
		Vector2 deltaPos = mainTouch.deltaPosition;
		//mod vector
		if (deltaPos.magnitude < 2f)
		{
			return;
		}

		if (Mathf.Abs(deltaPos.x) > Mathf.Abs(deltaPos.y))
		{
			typeOfMoving = TypeOfMoving.Horizontal;
		}
		else
		{
			typeOfMoving = TypeOfMoving.Vertical;
		}
	}

	/// <summary>
	/// Gathers every tagged cell in the given column (Vertical) or line (Horizontal) by its current
	/// indices and returns them in ascending order, which moveCells and replaceCell rely on.
	/// </summary>
	List<Transform> getCellsForMoving(int lineNum, int columnNum, TypeOfMoving type)
	{
		List<Transform> tr = new List<Transform>();
		GameObject[] cells = GameObject.FindGameObjectsWithTag("Cell");
		for (int i = 0; i < cells.Length; i++)
		{
			CellInfo cellInfo = cells[i].GetComponent<CellInfo>();
			switch (type)
			{
				case TypeOfMoving.Vertical:
					if (columnNum == cellInfo.curVLineNum)
					{
						tr.Add(cells[i].transform);
					}
					break;
				case TypeOfMoving.Horizontal:
					if (lineNum == cellInfo.curHLineNum)
					{
						tr.Add(cells[i].transform);
					}
					break;
			}
			// Re-sorting after each examined cell gives the same result as sorting once at the
			// end.
			sortCells(ref tr, type);
		}
		return tr;
	}

	/// <summary>
	/// Bubble sort, ascending, on column number for a horizontal line and on line number for a
	/// vertical one.
	/// </summary>
	void sortCells(ref List<Transform> cells, TypeOfMoving type)
	{
		switch (type)
		{
			case TypeOfMoving.Horizontal:
				for (int i = 0; i < cells.Count; i++)
				{
					for (int j = cells.Count - 1; j > i; j--)
					{
						if (cells[j - 1].GetComponent<CellInfo>().curVLineNum > cells[j].GetComponent<CellInfo>().curVLineNum)
						{
							Transform t = cells[j - 1];
							cells[j - 1] = cells[j];
							cells[j] = t;
						}
					}
				}
				break;
			case TypeOfMoving.Vertical:
				for (int i = 0; i < cells.Count; i++)
				{
					for (int j = cells.Count - 1; j > i; j--)
					{
						if (cells[j - 1].GetComponent<CellInfo>().curHLineNum > cells[j].GetComponent<CellInfo>().curHLineNum)
						{
							Transform t = cells[j - 1];
							cells[j - 1] = cells[j];
							cells[j] = t;
						}
					}
				}
				break;
		}
	}

	void initMoving()
	{
		if (typeOfMoving == TypeOfMoving.None)
		{
			setTypeOfMoving();
		}
		if (typeOfMoving == TypeOfMoving.Horizontal)
		{
			listOfMovingCells = getCellsForMoving(lineNum, columnNum, typeOfMoving);
			if (lineNum > cellsInLine / 2 + cellsInLine % 2)
			{
				listOfMovingCells_2 = getCellsForMoving(lineNum - cellsInLine, columnNum, typeOfMoving);
			}
			else
			{
				listOfMovingCells_2 = getCellsForMoving(lineNum + cellsInLine, columnNum, typeOfMoving);
			}
			// Index 0 must exist; its position is the reference for turning the final displacement
			// into an index shift.
			firstCellStartPosition = listOfMovingCells[0].position;
		}
		else if (typeOfMoving == TypeOfMoving.Vertical)
		{
			listOfMovingCells = getCellsForMoving(lineNum, columnNum, typeOfMoving);
			if (columnNum > cellsInLine / 2 + cellsInLine % 2)
			{
				listOfMovingCells_2 = getCellsForMoving(lineNum, columnNum - cellsInLine, typeOfMoving);
			}
			else
			{
				listOfMovingCells_2 = getCellsForMoving(lineNum, columnNum + cellsInLine, typeOfMoving);
			}
			firstCellStartPosition = listOfMovingCells[0].position;
		}
	}

	/// <summary>
	/// 2 * orthographicSize / pixelHeight converts pixels to world units, and the result is further
	/// divided by deltaTime and scaled by speed. Example: speed 0.02, 10 px, orthographicSize 5,
	/// pixelHeight 1000, deltaTime 0.016 gives 0.02 * 10 * 10 / 16 = 0.125 units.
	/// </summary>
	void moving()
	{
		if (mainTouch.deltaTime > Mathf.Epsilon)
		{
			if (typeOfMoving == TypeOfMoving.Horizontal)
			{
				if (Mathf.Abs(mainTouch.deltaPosition.x) > 0f)
				{
					Vector3 delta = speed * mainTouch.deltaPosition.x * Vector3.right * 2f * cellsCamera.orthographicSize / (cellsCamera.pixelHeight * mainTouch.deltaTime);
					// A step over maxSpeed skips this frame entirely, so a fast flick leaves the
					// line where it is.
					if (Mathf.Abs(delta.x) > maxSpeed)
					{
						return;
					}
					// Both lists take the same offset so the companion line stays cellsInLine
					// lines away.
					for (int i = 0; i < listOfMovingCells.Count; i++)
					{
						listOfMovingCells[i].transform.position += delta;
					}
					for (int i = 0; i < listOfMovingCells_2.Count; i++)
					{
						listOfMovingCells_2[i].transform.position += delta;
					}
				}
			}
			else if (typeOfMoving == TypeOfMoving.Vertical)
			{
				if (Mathf.Abs(mainTouch.deltaPosition.y) > 0f)
				{
					Vector3 delta = speed * mainTouch.deltaPosition.y * Vector3.up * 2f * cellsCamera.orthographicSize / (cellsCamera.pixelHeight * mainTouch.deltaTime);
					if (Mathf.Abs(delta.y) > maxSpeed)
					{
						return;
					}
					for (int i = 0; i < listOfMovingCells.Count; i++)
					{
						listOfMovingCells[i].transform.position += delta;
					}
					for (int i = 0; i < listOfMovingCells_2.Count; i++)
					{
						listOfMovingCells_2[i].transform.position += delta;
					}
				}
			}
		}
	}

	/// <summary>
	/// Touches stay blocked from here until the started coroutine finishes, or until the last
	/// branch re-enables them when there is nothing to animate.
	/// </summary>
	void endOfMoving()
		{
			ignoreAllTouches = true;
			// A touch with no chosen axis is a tap; it turns the tapped cell and every cell with
			// the same object name, including copies outside the field.
			if (typeOfMoving == TypeOfMoving.None && canRotate && lineNum != -1 && columnNum != -1)
			{
				List<Transform> tr = getCellsForRotate(lineNum, columnNum);
				for (int i = 0; i < tr.Count; i++)
				{
					float currentAngle = tr[i].rotation.eulerAngles.z;
					CellInfo cellInfo = tr[i].GetComponent<CellInfo>();
					// Visible cells draw above their neighbours while turning and copies outside
					// the field draw below; RotateCell restores orders 0 and 1.
					if ((0 < cellInfo.curHLineNum) && (cellInfo.curHLineNum <= cellsInLine) && (0 < cellInfo.curVLineNum) && (cellInfo.curVLineNum <= cellsInLine))
					{
						tr[i].GetComponent<SpriteRenderer>().sortingOrder = 3;
						tr[i].GetChild(0).GetComponentInChildren<SpriteRenderer>().sortingOrder = 4;
					}
					else
					{
						tr[i].GetComponent<SpriteRenderer>().sortingOrder = -1;
						tr[i].GetChild(0).GetComponentInChildren<SpriteRenderer>().sortingOrder = -2;
					}
					StartCoroutine(RotateCell(tr[i], currentAngle));
				}
			}
			else if (listOfMovingCells.Count != 0)
			{
				// The snap target is computed for the first cell only; moveCells lines the rest up
				// behind it.
				Transform tr = listOfMovingCells[0];
				float delta = 0f;
				switch (typeOfMoving)
				{
					case TypeOfMoving.Horizontal:
						// With an even count, cell centres sit at half-cell positions, so the
						// coordinate is pushed half a cell away from zero, rounded, and pulled
						// back. Example with cellSize 3.41 and x 2.0: (2.0 + 1.705) / 3.41 rounds
						// to 1, giving 3.41 - 1.705 = 1.705.
						if (cellsInLine % 2 == 0)
						{
							delta = Mathf.Round((tr.position.x + Mathf.Sign(tr.position.x) * cellSize * 0.5f) / cellSize) * cellSize - Mathf.Sign(tr.position.x) * cellSize * 0.5f;
						}
						else
						{
							// With an odd count, centres are whole multiples of cellSize: x 4.0
							// gives round(1.17) * 3.41 = 3.41.
							delta = Mathf.Round((tr.position.x) / cellSize) * cellSize;
						}
						StartCoroutine(moveCells(delta, tr));
						break;
					case TypeOfMoving.Vertical:
						if (cellsInLine % 2 == 0)
						{
							delta = Mathf.Round((tr.position.y + Mathf.Sign(tr.position.y) * cellSize * 0.5f) / cellSize) * cellSize - Mathf.Sign(tr.position.y) * cellSize * 0.5f;
						}
						else
						{
							delta = Mathf.Round((tr.position.y) / cellSize) * cellSize;
						}
						StartCoroutine(moveCells(delta, tr));
						break;
				}
			}
			else
			{
				// Reached when nothing was dragged and no rotation was applied; the gesture ends
				// without animation.
				ignoreAllTouches = false;
				ended = true;
			}
		}

	/// <summary>
	/// Slides both lists toward the target at 7 units per second. temp tracks the distance covered,
	/// and the loop stops once temp reaches or passes the distance, so the last step can overshoot
	/// by one frame's movement. A zero distance has sign 0 and skips the loop.
	/// </summary>
	IEnumerator moveCells(float delta, Transform firstCell)
	{
		float returnSpeed = 7f;
		mustNotReplace = true;
		float temp = 0f;
		float distance;
		switch (typeOfMoving)
		{
			case TypeOfMoving.Horizontal:
				distance = delta - firstCell.position.x;
				while (System.Math.Sign(distance) * (temp - distance) < 0f)
				{
					temp += System.Math.Sign(distance) * (Time.deltaTime * returnSpeed);
					for (int i = 0; i < listOfMovingCells.Count; i++)
					{
						listOfMovingCells[i].transform.position = new Vector3(listOfMovingCells[i].transform.position.x + System.Math.Sign(distance) * (Time.deltaTime * returnSpeed), listOfMovingCells[i].transform.position.y, 0f);
					}
					for (int i = 0; i < listOfMovingCells_2.Count; i++)
					{
						listOfMovingCells_2[i].transform.position = new Vector3(listOfMovingCells_2[i].transform.position.x + System.Math.Sign(distance) * (Time.deltaTime * returnSpeed), listOfMovingCells_2[i].transform.position.y, 0f);
					}
					yield return null;
				}
				break;
			case TypeOfMoving.Vertical:
				distance = delta - firstCell.position.y;
				while (System.Math.Sign(distance) * (temp - distance) < 0f)
				{
					temp += System.Math.Sign(distance) * (Time.deltaTime * returnSpeed);
					for (int i = 0; i < listOfMovingCells.Count; i++)
					{
						listOfMovingCells[i].transform.position = new Vector3(listOfMovingCells[i].transform.position.x, listOfMovingCells[i].transform.position.y + System.Math.Sign(distance) * (Time.deltaTime * returnSpeed), 0f);
					}
					for (int i = 0; i < listOfMovingCells_2.Count; i++)
					{
						listOfMovingCells_2[i].transform.position = new Vector3(listOfMovingCells_2[i].transform.position.x, listOfMovingCells_2[i].transform.position.y + System.Math.Sign(distance) * (Time.deltaTime * returnSpeed), 0f);
					}
					yield return null;
				}
				break;
			default:
				yield return null;
				break;
		}
		// Placing the cells exactly on the grid afterwards removes any overshoot; replaceCell may
		// act again from here.
		mustNotReplace = false;
		switch (typeOfMoving)
		{
			case TypeOfMoving.Horizontal:
				// Cells go cellSize apart from the target, rightwards for a line and downwards for
				// a column, matching the ascending index order. The companion starts cellsInLine /
				// 2 cells further on, using integer division.
				for (int i = 0; i < listOfMovingCells.Count; i++)
				{
					listOfMovingCells[i].transform.position = new Vector3(delta + i * cellSize, listOfMovingCells[i].transform.position.y, 0f);
				}
				for (int i = 0; i < listOfMovingCells_2.Count; i++)
				{
					listOfMovingCells_2[i].transform.position = new Vector3(delta + (i + cellsInLine / 2) * cellSize, listOfMovingCells_2[i].transform.position.y, 0f);
				}
				break;
			case TypeOfMoving.Vertical:
				for (int i = 0; i < listOfMovingCells.Count; i++)
				{
					listOfMovingCells[i].transform.position = new Vector3(listOfMovingCells[i].transform.position.x, delta - i * cellSize, 0f);
				}
				for (int i = 0; i < listOfMovingCells_2.Count; i++)
				{
					listOfMovingCells_2[i].transform.position = new Vector3(listOfMovingCells_2[i].transform.position.x, delta - (i + cellsInLine / 2) * cellSize, 0f);
				}
				break;
		}
		// The shift is the snapped displacement of the current first cell from the original first
		// cell's start, plus offset, because each wrap makes a different cell the list head.
		// Example: indices 1, 2, 3 at x -3.41, 0, 3.41; one Right wrap gives the list [2, 3, 1]
		// with cell 1 set to 4 and offset -1. If cell 2 ends at -3.41, k = 0 - 1 = -1, which
		// restores 1, 2, 3.
		if (typeOfMoving == TypeOfMoving.Horizontal)
		{
			editCurVHInCells(Mathf.RoundToInt((firstCell.position.x - firstCellStartPosition.x) / cellSize) + offset);
		}
		if (typeOfMoving == TypeOfMoving.Vertical)
		{
			// Line numbers grow downwards, so the y displacement is negated.
			editCurVHInCells(Mathf.RoundToInt(-(firstCell.position.y - firstCellStartPosition.y) / cellSize) + offset);
		}
		ignoreAllTouches = false;
		ended = true;
		if (SoundsControll.Instance) {
			SoundsControll.Instance.PlaySnap();
		}
		// When endOfLevel returns true it also leaves touches blocked for good.
		if (endOfLevel())
		{
			StartCoroutine(endOfLevelConfirmed());
		}
	}

	/// <summary>
	/// Adds k to the column index (horizontal drag) or line index (vertical drag) of every cell in
	/// both lists, so the indices follow the snapped positions.
	/// </summary>
	void editCurVHInCells(int k)
	{
		for (int i = 0; i < listOfMovingCells.Count; i++)
		{
			switch (typeOfMoving)
			{
				case TypeOfMoving.Horizontal:
					listOfMovingCells[i].GetComponent<CellInfo>().curVLineNum += k;
					break;
				case TypeOfMoving.Vertical:
					listOfMovingCells[i].GetComponent<CellInfo>().curHLineNum += k;
					break;
			}
		}
		for (int i = 0; i < listOfMovingCells_2.Count; i++)
		{
			switch (typeOfMoving)
			{
				case TypeOfMoving.Horizontal:
					listOfMovingCells_2[i].GetComponent<CellInfo>().curVLineNum += k;
					break;
				case TypeOfMoving.Vertical:
					listOfMovingCells_2[i].GetComponent<CellInfo>().curHLineNum += k;
					break;
			}
		}
	}

	/// <summary>
	/// Eases one cell toward its current z angle minus 90 degrees with Lerp at rotationSpeed times
	/// deltaTime, then sets the exact angle once within 0.1 degrees. Each same-named copy runs its
	/// own coroutine, and each one re-enables touches and checks for the end of the level;
	/// levelEnded stops the reward from running twice.
	/// </summary>
	IEnumerator RotateCell(Transform tr, float currentAngle)
	{
		Quaternion newRotation = Quaternion.AngleAxis(currentAngle - 90f, Vector3.forward);
		while (Quaternion.Angle(tr.rotation, newRotation) > 0.1f)
		{
			tr.rotation = Quaternion.Lerp(tr.rotation, newRotation, Time.deltaTime * rotationSpeed);
			yield return null;
		}
		tr.rotation = newRotation; //rotate on 90 in z axis;
		tr.GetComponent<SpriteRenderer>().sortingOrder = 0;
		tr.GetChild(0).GetComponentInChildren<SpriteRenderer>().sortingOrder = 1;
		tr.GetComponent<CellInfo>().changeRotNum();
		ignoreAllTouches = false;
		ended = true;
		if (SoundsControll.Instance) {
			SoundsControll.Instance.PlaySnap();
		}
		if (endOfLevel())
		{
			StartCoroutine(endOfLevelConfirmed());
		}
	}

	/// <summary>
	/// Looks up the name of the cell at the given indices, then returns every tagged cell with that
	/// name, so copies turn together.
	/// </summary>
	List<Transform> getCellsForRotate(int lineNum, int columnNum)
	{
		List<Transform> tr = new List<Transform>();
		GameObject[] cells = GameObject.FindGameObjectsWithTag("Cell");
		string cellName = string.Empty;
		for (int i = 0; i < cells.Length; i++)
		{
			CellInfo cellInfo = cells[i].GetComponent<CellInfo>();
			if ((columnNum == cellInfo.curVLineNum) && (lineNum == cellInfo.curHLineNum))
			{
				cellName = cells[i].name;
				break;
			}
		}
		for (int i = 0; i < cells.Length; i++)
		{
			if (cellName == cells[i].name)
			{
				tr.Add(cells[i].transform);
			}
		}
		return tr;
	}

	/// <summary>
	/// Solved when every cell in the visible field reports neededPosition; with no visible cells
	/// the loop never runs and this returns true.
	/// </summary>
	bool endOfLevel()
	{
		List<Transform> visibleCells = getCellsInVisibleZone();
		for (int i = 0; i < visibleCells.Count; i++)
		{
			CellInfo cellInfo = visibleCells[i].GetComponent<CellInfo>();
			if (cellInfo.neededPosition() == false)
			{
				return false;
			}
		}
		ignoreAllTouches = true;
		return true;
	}

	/// <summary>
	/// Visible means both indices are in 1..cellsInLine, the same square that raycast accepts.
	/// </summary>
	List<Transform> getCellsInVisibleZone()
	{
		List<Transform> tr = new List<Transform>();
		GameObject[] cells = GameObject.FindGameObjectsWithTag("Cell");
		for (int i = 0; i < cells.Length; i++)
		{
			CellInfo cellInfo = cells[i].GetComponent<CellInfo>();
			if (0 < cellInfo.curHLineNum && cellInfo.curHLineNum <= cellsInLine && 0 < cellInfo.curVLineNum && cellInfo.curVLineNum <= cellsInLine)
			{
				tr.Add(cells[i].transform);
			}
		}
		return tr;
	}

	/// <summary>
	/// Moves the end cell of each list to the other end by the whole line length (3 cells of 3.41
	/// is 10.23 units) and rotates the list to keep screen order. The moved cell gets an index one
	/// past its new neighbour. offset drops for Bottom and Right and rises for Top and Left, and
	/// moveCells adds it when shifting indices. Both lists must be non-empty.
	/// </summary>
	public void replaceCell(ReplacePlace replacePlace)
	{
		if (mustNotReplace)
		{
			return;
		}
		Transform first_cell = listOfMovingCells[0];
		Transform last_cell = listOfMovingCells[listOfMovingCells.Count - 1];
		Transform first_cell_2 = listOfMovingCells_2[0];
		Transform last_cell_2 = listOfMovingCells_2[listOfMovingCells_2.Count - 1];
		switch (replacePlace)
		{
			case ReplacePlace.Bottom:
				first_cell.position = new Vector3(first_cell.position.x, first_cell.position.y - cellSize * listOfMovingCells.Count, 0f);
				first_cell_2.position = new Vector3(first_cell_2.position.x, first_cell_2.position.y - cellSize * listOfMovingCells_2.Count, 0f);
				offset--;
				break;
			case ReplacePlace.Top:
				last_cell.position = new Vector3(last_cell.position.x, last_cell.position.y + cellSize * listOfMovingCells.Count, 0f);
				last_cell_2.position = new Vector3(last_cell_2.position.x, last_cell_2.position.y + cellSize * listOfMovingCells_2.Count, 0f);
				offset++;
				break;
			case ReplacePlace.Left:
				last_cell.position = new Vector3(last_cell.position.x - cellSize * listOfMovingCells.Count, last_cell.position.y, 0f);
				last_cell_2.position = new Vector3(last_cell_2.position.x - cellSize * listOfMovingCells_2.Count, last_cell_2.position.y, 0f);
				offset++;
				break;
			case ReplacePlace.Right:
				first_cell.position = new Vector3(first_cell.position.x + cellSize * listOfMovingCells.Count, first_cell.position.y, 0f);
				first_cell_2.position = new Vector3(first_cell_2.position.x + cellSize * listOfMovingCells_2.Count, first_cell_2.position.y, 0f);
				offset--;
				break;
		}
		if (replacePlace == ReplacePlace.Bottom || replacePlace == ReplacePlace.Right)
		{
			for (int i = 0; i < listOfMovingCells.Count - 1; i++)
			{
				listOfMovingCells[i] = listOfMovingCells[i + 1];
			}
			// After the shift, the last slot still holds the old last cell, so the moved first
			// cell takes that index plus one before replacing it.
			if (replacePlace == ReplacePlace.Bottom)
			{
				first_cell.GetComponent<CellInfo>().curHLineNum = listOfMovingCells[listOfMovingCells.Count - 1].GetComponent<CellInfo>().curHLineNum + 1;
			}
			else
			{
				first_cell.GetComponent<CellInfo>().curVLineNum = listOfMovingCells[listOfMovingCells.Count - 1].GetComponent<CellInfo>().curVLineNum + 1;
			}
			listOfMovingCells[listOfMovingCells.Count - 1] = first_cell;

			for (int i = 0; i < listOfMovingCells_2.Count - 1; i++)
			{
				listOfMovingCells_2[i] = listOfMovingCells_2[i + 1];
			}
			if (replacePlace == ReplacePlace.Bottom)
			{
				first_cell_2.GetComponent<CellInfo>().curHLineNum = listOfMovingCells_2[listOfMovingCells_2.Count - 1].GetComponent<CellInfo>().curHLineNum + 1;
			}
			else
			{
				first_cell_2.GetComponent<CellInfo>().curVLineNum = listOfMovingCells_2[listOfMovingCells_2.Count - 1].GetComponent<CellInfo>().curVLineNum + 1;
			}
			listOfMovingCells_2[listOfMovingCells_2.Count - 1] = first_cell_2;
		}
		else
		{
			for (int i = listOfMovingCells.Count - 1; i >= 1; i--)
			{
				listOfMovingCells[i] = listOfMovingCells[i - 1];
			}
			// Mirrored case: slot 0 still holds the old first cell after the shift, so the moved
			// last cell takes that index minus one.
			if (replacePlace == ReplacePlace.Top)
			{
				last_cell.GetComponent<CellInfo>().curHLineNum = listOfMovingCells[0].GetComponent<CellInfo>().curHLineNum - 1;
			}
			else
			{
				last_cell.GetComponent<CellInfo>().curVLineNum = listOfMovingCells[0].GetComponent<CellInfo>().curVLineNum - 1;
			}
			listOfMovingCells[0] = last_cell;

			for (int i = listOfMovingCells_2.Count - 1; i >= 1; i--)
			{
				listOfMovingCells_2[i] = listOfMovingCells_2[i - 1];
			}
			if (replacePlace == ReplacePlace.Top)
			{
				last_cell_2.GetComponent<CellInfo>().curHLineNum = listOfMovingCells_2[0].GetComponent<CellInfo>().curHLineNum - 1;
			}
			else
			{
				last_cell_2.GetComponent<CellInfo>().curVLineNum = listOfMovingCells_2[0].GetComponent<CellInfo>().curVLineNum - 1;
			}
			listOfMovingCells_2[0] = last_cell_2;
		}
	}
		
		/// <summary>
		/// Saves the reached level and sends an analytics event whose earned_bones includes the
		/// reward before AddBones runs. It then removes any Blink object, starts the bones effect
		/// and waits while bonesScript reports it is running. Only after that does it take a
		/// screenshot and show the level-end menu.
		/// </summary>
		IEnumerator endOfLevelConfirmed()
		{
			if (levelEnded)
				yield break;
			levelEnded = true;
			Achievements.SetLevelReached(System.Convert.ToInt32(SceneManager.GetActiveScene().name));

			Analytics.CustomEvent("LevelEnd", new Dictionary<string, object>
				{
					{ "level", "Level_" + SceneManager.GetActiveScene().name },
					{ "time", Time.timeSinceLevelLoad},
					{"earned_bones", bonesScript.GetBones() + bonesCountForLevelReached}
				});

			GameObject _blink = GameObject.Find("Blink");
			if (_blink != null)
			{
				Destroy(_blink);
			}
			LevelEnd levelEnd = GetComponent<LevelEnd>();
			levelEnd.EnableBonesParticle();
			bonesScript.AddBones(bonesCountForLevelReached);
		
		while (bonesScript.IsRun())
			{
				yield return null;
			}
			socialShareComponent.TakeScreenshot();
			levelEnd.ShowMenu();
	}

	/// <summary>
	/// Starts the fade, waits for the duration beginFade returns, then loads the level-selection
	/// scene.
	/// </summary>
	IEnumerator loadSelectLevelScene()
	{
		float fadeTime = GameObject.Find("ScenesFadeController").GetComponent<ScenesFading>().beginFade(1);
		yield return new WaitForSeconds(fadeTime);
		SceneManager.LoadScene("Select level");
	}
}
}
