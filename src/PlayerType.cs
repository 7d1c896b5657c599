/// <summary>
/// BluePlayer moves with raw input; RedPlayer mirrors horizontal input.
/// </summary>
public enum PlayerType
{
    RedPlayer, 
    BluePlayer    
}
