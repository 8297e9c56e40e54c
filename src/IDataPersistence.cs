/// <summary>
/// Implemented by every script that reads from or writes to the saved GameData.
/// </summary>
public interface IDataPersistence
{
    void LoadData(GameData data);

    void SaveData(ref GameData data);
}
