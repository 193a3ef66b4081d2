/*
 * Pairs each owned pet or treasure with its table row. A pet also keeps its own grade alongside
 * the row's grade.
 */
using System.Collections.Generic;

// 사용자가 보유한 펫과 유물입니다.

public class Pet
{
    public PetData data;
    public int grade;
}

public class Treasure
{
    public TreasureData data;
}

public class UserPet
{
    public List<Pet> pets = new List<Pet>();
}

public class UserTreasure
{
    public List<Treasure> treasures = new List<Treasure>();
}
