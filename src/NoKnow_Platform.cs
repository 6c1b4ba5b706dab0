using UnityEngine;
using System.Collections;

/// <summary>
/// The No Know grid: 5 x 5 pieces of three types laid on the platform. Swapping two neighbours
/// so that three or more of one type line up in a row or column scores the run, fires the camera's
/// projectiles and gives the run's pieces new types once the projectiles are gone.
/// </summary>
public class NoKnow_Platform : NoKnow_Common
{
	private const int GRID_SIZE = 5;
	private const int PIECE_TYPES = 3;
	private const int RUN_MINIMUM = 3;
	private const float CELL_SPACING = 1.2f;
	private const float OFFSET_PIECE = 0.5f;
	// The projectiles' life
	private const float DELAY_SECONDS = 2.5f;

	private GameObject MyTemplate;
	// Cell = Row * GRID_SIZE + Column
	private GameObject[] Pieces;
	private int[] PieceTypes;
	private int SelectedCell = -1;
	private GameObject LastPiece;
	private bool FlagDelaying;

	private void Start()
	{
		SetStart();
	}

	private void Update()
	{
		SetGameObjects();
	}

	public static Color GetPieceTypeColour(int PieceType)
	{
		if(PieceType == 0)
		{
			return Color.red;
		}
		if(PieceType == 1)
		{
			return Color.green;
		}
		if(PieceType == 2)
		{
			return Color.yellow;
		}
		return Color.white;
	}

	public bool GetFlagStarted()
	{
		return FlagStarted;
	}

	public bool IsGridCellsDelaying()
	{
		return FlagDelaying;
	}

	public override void SetReset()
	{
		base.SetReset();

		SetGameObjects();
		// Stops a pending re-randomise of the old grid
		StopAllCoroutines();
		FlagDelaying = false;
		SelectedCell = -1;
		LastPiece = null;

		if(MyTemplate == null)
		{
			MyTemplate = GameObject.Find(GameName + " Target");
		}
		if(Pieces != null)
		{
			foreach(GameObject MyPiece in Pieces)
			{
				Destroy(MyPiece);
			}
		}
		Pieces = new GameObject[GRID_SIZE * GRID_SIZE];
		PieceTypes = new int[GRID_SIZE * GRID_SIZE];

		// Columns run along the platform's right, rows along its up, row 0 at the bottom; the
		// pieces sit in front of the platform (against its forward), centred on it.
		for(int Cell = 0; Cell < Pieces.Length; Cell++)
		{
			float Column = Cell % GRID_SIZE - (GRID_SIZE - 1) * 0.5f;
			float Row = Cell / GRID_SIZE - (GRID_SIZE - 1) * 0.5f;
			GameObject clone = Instantiate(MyTemplate) as GameObject;
			clone.transform.parent = transform;
			clone.transform.rotation = transform.rotation;
			clone.transform.position = transform.position + transform.right * Column * CELL_SPACING + transform.up * Row * CELL_SPACING - transform.forward * OFFSET_PIECE;
			Pieces[Cell] = clone;
			SetPieceType(Cell, UnityEngine.Random.Range(0, PIECE_TYPES));
		}

		FlagStarted = true;
	}

	public IEnumerator SetTouchesStart()
	{
		while(NoKnow_Camera.GameState.Equals(NoKnow_Camera.GAMESTATE_STATEPLAYING))
		{
			bool FlagHold = false;
			if(Input.mousePresent)
			{
				if(Input.GetMouseButton(0))
				{
					SetTapHold(Input.mousePosition);
					FlagHold = true;
				}
			}
			else
			{
				if(Input.touchCount > 0)
				{
					ArrayList TouchPhases = new ArrayList();
					TouchPhases.Add(TouchPhase.Moved);
					TouchPhases.Add(TouchPhase.Stationary);
					foreach(Touch touch in Input.touches)
					{
						if(TouchPhases.Contains(touch.phase))
						{
							SetTapHold(touch.position);
							FlagHold = true;
						}
						break;
					}
				}
			}
			// A released pointer forgets its piece, so the next hold on it counts again
			if(!FlagHold)
			{
				LastPiece = null;
			}
			yield return new WaitForFixedUpdate();
		}
		yield return null;
	}

	private void SetTapHold(Vector3 TouchPosition)
	{
		if(MainCamera == null || Pieces == null)
		{
			return;
		}
		Ray MyRay = MainCamera.camera.ScreenPointToRay(new Vector3(TouchPosition.x, TouchPosition.y, 0));
		GameObject MyPiece = null;
		foreach(RaycastHit MyHit in Physics.RaycastAll(MyRay))
		{
			if(GetPieceCell(MyHit.collider.gameObject) >= 0)
			{
				MyPiece = MyHit.collider.gameObject;
				break;
			}
		}

		// The hold is polled every step, so only a change of the piece under the pointer acts
		if(MyPiece == LastPiece)
		{
			return;
		}
		LastPiece = MyPiece;
		if(MyPiece == null || IsGridCellsDelaying())
		{
			return;
		}

		int Cell = GetPieceCell(MyPiece);
		if(SelectedCell >= 0 && Mathf.Abs(Cell / GRID_SIZE - SelectedCell / GRID_SIZE) + Mathf.Abs(Cell % GRID_SIZE - SelectedCell % GRID_SIZE) == 1)
		{
			SetPiecesSwap(SelectedCell, Cell);
			SelectedCell = -1;
			return;
		}
		SelectedCell = Cell;
	}

	private void SetPiecesSwap(int CellOne, int CellTwo)
	{
		int TypeOne = PieceTypes[CellOne];
		int TypeTwo = PieceTypes[CellTwo];
		// Same types: nothing moves, nothing scores
		if(TypeOne == TypeTwo)
		{
			return;
		}
		SetPieceType(CellOne, TypeTwo);
		SetPieceType(CellTwo, TypeOne);

		// The swapped pieces differ in type, so no run holds both and none is found twice
		ArrayList RunCells = new ArrayList();
		foreach(int Cell in new int[] {CellOne, CellTwo})
		{
			SetRunComplete(Cell, true, RunCells);
			SetRunComplete(Cell, false, RunCells);
		}
		if(RunCells.Count > 0)
		{
			StartCoroutine(SetRunsDelayStart(RunCells));
		}
	}

	private void SetRunComplete(int Cell, bool FlagRow, ArrayList RunCells)
	{
		// A row run spans columns, a column run spans rows
		int Line = FlagRow ? Cell / GRID_SIZE : Cell % GRID_SIZE;
		int First = FlagRow ? Cell % GRID_SIZE : Cell / GRID_SIZE;
		int Last = First;
		while(First > 0 && PieceTypes[GetCell(Line, First - 1, FlagRow)] == PieceTypes[Cell])
		{
			First--;
		}
		while(Last < GRID_SIZE - 1 && PieceTypes[GetCell(Line, Last + 1, FlagRow)] == PieceTypes[Cell])
		{
			Last++;
		}
		if(Last - First + 1 < RUN_MINIMUM)
		{
			return;
		}

		NoKnow_Camera.MyScore += Last - First + 1;
		NoKnow_Camera MyCamera = MainCamera.GetComponent<NoKnow_Camera>();
		Color MyColor = GetPieceTypeColour(PieceTypes[Cell]);
		if(FlagRow)
		{
			MyCamera.StartCoroutine(MyCamera.SetPlayHorizontalStart(First, Last, MyColor));
		}
		else
		{
			MyCamera.StartCoroutine(MyCamera.SetPlayVerticalStart(First, Last, MyColor));
		}
		for(int i = First; i <= Last; i++)
		{
			RunCells.Add(GetCell(Line, i, FlagRow));
		}
	}

	private IEnumerator SetRunsDelayStart(ArrayList RunCells)
	{
		FlagDelaying = true;
		yield return new WaitForSeconds(DELAY_SECONDS);
		foreach(int Cell in RunCells)
		{
			SetPieceType(Cell, UnityEngine.Random.Range(0, PIECE_TYPES));
		}
		FlagDelaying = false;
		yield return null;
	}

	private void SetPieceType(int Cell, int PieceType)
	{
		PieceTypes[Cell] = PieceType;
		Pieces[Cell].renderer.material.SetColor("_Color", GetPieceTypeColour(PieceType));
	}

	private int GetPieceCell(GameObject MyPiece)
	{
		return System.Array.IndexOf(Pieces, MyPiece);
	}

	private int GetCell(int Line, int Position, bool FlagRow)
	{
		return FlagRow ? Line * GRID_SIZE + Position : Position * GRID_SIZE + Line;
	}
}
