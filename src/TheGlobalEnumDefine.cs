/// <summary>
/// Global enums: a living or dead state, and kinds of visual effect.
/// </summary>
public enum STATE {
	Alive , 
	Dead
}
public enum EFFECT_TYLE
{
	BrockenBrick , 
	TouchCoin , 
	TouchGem , 
	TouchShield , 
	TouchShoes , 
	TouchMagnet , 
	BulletOfPlayer , 
	SmockJumpping , 
	PlayerExplosion , 
	BulletPlayerExplosion
} 
