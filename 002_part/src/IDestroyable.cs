/// <summary>
/// Something that cleans itself up on DestroyObject.
/// </summary>
public interface IDestroyable
{
	void DestroyObject();
}
