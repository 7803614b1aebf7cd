/// <summary>
/// Item identifiers with fixed values: power-ups run 1 to 7, PATCH 77, COIN 88, DIAMOND 99, with
/// roles, pets and horses in the 100s, 200s and 300s.
/// </summary>
public enum ITEM_ID
{
	UNKNOW = 0,
	
	MAGNET=1,		//磁铁
	SHIELD=2,		//护盾
	DOUBLECOIN,		//双倍金币
	HOOF,			//加速
	MOJIN,			//魔金
	BOOM,			//炸弹
	FLY,			//骑马飞行
	
	COIN 	=	88,	//金币
	PATCH	=	77,
	DIAMOND =	99,	//钻石
	
	ROLE_111	=	111,
	ROLE_113	=   113,
	ROLE_121	=	121,
	ROLE_131	=	131,
	
	
	HORSE_301	=	301,
	HORSE_302	=	302,
	HORSE_303	=	303,
	
	PET_201		=	201,
	PET_202		=	202,
	PET_203		=   203,
	PET_204		=	204,
}
