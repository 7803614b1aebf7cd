/*
 * Keeps which actor the choose book shows. The book shows one type at a time (players, pets or
 * horses, in the order of the actor table); TurnLeft and TurnRight step to the previous or next
 * actor of that type, wrapping around, and remember the one shown before. playerId is the player
 * last shown: ChangeType to players returns to it, and to pets or horses starts at the current pet
 * or horse of the account (else the first). GetActor fills an Actor from the actor tables and the
 * account: its UI model, level, cost type and whether it is to buy, to upgrade or at max level.
 */
using System.Collections.Generic;
using UnityEngine;

public class ActorManager : MonoSingleton<ActorManager>
{
	public int currentId;
	public ACTOR_TYPE currentType = ACTOR_TYPE.ACTOR_PLAYER;
	public int playerId;
	private int lastId;

	protected override void OnAwake()
	{
		playerId = FirstId(Account.instance.getCurrentPlayerId());
		currentId = playerId;
		lastId = currentId;
	}

	List<int> GetList()
	{
		return ActorInfoManager.instance.getActorListByType((int)currentType);
	}

	// 列表中有此编号则用它，否则用第一个
	int FirstId(int id)
	{
		List<int> list = GetList();
		return list.Contains(id) ? id : list[0];
	}

	public void ChangeType(ACTOR_TYPE type)
	{
		currentType = type;
		lastId = currentId;
		switch (type)
		{
			case ACTOR_TYPE.ACTOR_PLAYER:
				currentId = FirstId(playerId);
				break;
			case ACTOR_TYPE.ACTOR_PET:
				currentId = FirstId(Account.instance.getCurrentPetId());
				break;
			case ACTOR_TYPE.ACTOR_HORSE:
				currentId = FirstId(Account.instance.getCurrentHorseId());
				break;
		}
	}

	public void TurnLeft()
	{
		Turn(-1);
	}

	public void TurnRight()
	{
		Turn(1);
	}

	void Turn(int step)
	{
		List<int> list = GetList();
		lastId = currentId;
		currentId = list[(list.IndexOf(currentId) + step + list.Count) % list.Count];
		if (currentType == ACTOR_TYPE.ACTOR_PLAYER)
		{
			playerId = currentId;
		}
	}

	public int GetTypesCount()
	{
		return GetList().Count;
	}

	public int GetCurrentIdInList()
	{
		return GetList().IndexOf(currentId);
	}

	public Actor GetActor()
	{
		return MakeActor(currentId);
	}

	public Actor GetLastActor()
	{
		return MakeActor(lastId);
	}

	Actor MakeActor(int id)
	{
		ActorInfo info = ActorInfoManager.instance.getActorInfo(id);
		Actor actor = new Actor();
		actor._name = id.ToString();
		actor.modle = Resources.Load<GameObject>("UIPlayerModel/2" + id);
		actor.level = info.getLevel();
		if (!Account.instance.isOwnerActor(id))
		{
			actor.actorstate = ActorState.BUY;
		}
		else if (info.isMaxLevel())
		{
			actor.actorstate = ActorState.MAX;
		}
		else
		{
			actor.actorstate = ActorState.UPGREAD;
		}
		ActorUpgradeInfo upInfo = info.getUpgradeInfo(info.getLevel());
		actor.costtype = upInfo != null ? upInfo.m_cost_type : COST_TYPE.COST_COIN;
		actor.nowAttr = info.getTitle();
		actor.skillicon1 = info.skillIcon1;
		actor.skillicon2 = info.skillIcon2;
		actor.skillicon3 = info.skillIcon3;
		actor.skillicon4 = info.skillIcon4;
		return actor;
	}
}
