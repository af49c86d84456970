/// <summary>
/// What JsonTest reads from Command.json: the games' status entries under the key "gameStatus".
/// </summary>
[System.Serializable]
public class CommanList
{
	public GameStatus[] gameStatus;

	public void PrintText()
	{
		foreach (GameStatus g in gameStatus)
		{
			g.GameStatusPrint();
		}
	}
}
