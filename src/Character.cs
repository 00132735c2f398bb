/*
 * Holds a character's type, its part subcategories and its default animation name, fixed when the
 * character is created.
 */
using System.Collections.Generic;
using UnityEngine;

public class Character
{
	private CharacterType type;
	private List<ItemSubcategory> parts;
	
	private string defaultAnimation;
	
	public Character(CharacterType pType, List<ItemSubcategory> pParts, string pAnimation)
	{
		type = pType;
		// The caller's list object itself is kept, so later changes to it show through
		// getCharacterParts.
		parts = pParts;
		defaultAnimation = pAnimation;
	}
	
	public CharacterType getCharacterType() { return type; }
	public List<ItemSubcategory> getCharacterParts() { return parts; }
	public string getDefaultAnimation() { return defaultAnimation; }
}
