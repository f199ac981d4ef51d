/// <summary>
/// Contract for a character that reads player input, moves sideways and jumps.
/// </summary>
public interface ITheCharacter {
	void InputOfPlayer ()  ; 
	void MoveRight ()  ; 
	void MoveLeft ()  ; 
	void JumpUp ()  ; 
}
