/*
 * Looks up breeding combinations, each pairing two animal types with a result type. Awake sets the
 * static instance and points combineArray at the same array as combinations. Both lookups scan
 * that array in order, so the first fitting entry wins.
 */
using UnityEngine;

public class MatchingScheme : MonoBehaviour
{
    #region Properties
    public AnimalCombination[] combinations;
    public AnimalCombination[] IAPcombinations;
    public AnimalCombination[] combineArray;
    public static MatchingScheme instance;
    #endregion

    #region  Builting Methods
    private void Awake() 
    {
        instance = this;
        combineArray = combinations;
    }
    #endregion

    #region  Methods
    /// <summary>
    /// Reverse lookup by the enum name of the result. It returns the pair's type names, or two null
    /// entries when no combination has that result.
    /// </summary>
    public string[] ExtractAnimalsFromResult(string result)
    {
        string[] _result = new string[2];

        for (int i = 0, l = combineArray.Length; i < l; i++)
        {
            if (combineArray[i].resultType.ToString() == result){
                _result[0] = combineArray[i].type1.ToString();
                _result[1] = combineArray[i].type2.ToString();
                break;
            }
        }
        return _result;
    }

    /// <summary>
    /// The match ignores order: each input only has to appear in either slot of a combination. A
    /// pair of the same type, for example (A, A), matches the first combination that contains A.
    /// Returns None when nothing fits.
    /// </summary>
    public AnimalTypes TryMatch(AnimalTypes type1, AnimalTypes type2)
    {
        AnimalTypes defaultAnimal = AnimalTypes.None;

        for (int i = 0, l = combineArray.Length; i < l; i++)
        {
            bool atFirstRule = false;
            bool atSecondRule = false;

            if (combineArray[i].type1 == type1 || combineArray[i].type2 == type1)
            {
                atFirstRule = true;
            }

            if (combineArray[i].type1 == type2 || combineArray[i].type2 == type2)
            {
                atSecondRule = true;
            }

            if (atFirstRule && atSecondRule)
            {
                defaultAnimal = combineArray[i].resultType;
                break;
            }
        }
        return defaultAnimal;
    }
    #endregion
}
