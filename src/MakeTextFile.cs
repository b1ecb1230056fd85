/*
 * On Start, builds a comma-separated table from the item manager's source list and writes it to
 * Assets/Resources/Data.txt as UTF-16 text, replacing any earlier copy. The table has one header
 * row, then one row per item, filled from the item prefab's ItemSwordItem component. Each row puts
 * the localized name next to its raw name key. Parse loads the same file back as the Resources
 * text asset named Data.
 */
using UnityEngine;
using System.IO;
using System.Text;

public class MakeTextFile : MonoBehaviour 
{
		private string m_strPath = "Assets/Resources/";//텍스트 파일 생성 경로( text file create path )
		
		void Awake()
		{

		}
		
		// Use this for initialization
		void Start () 
		{
				//	Data.txt 파일 생성하기
		string strDatter = string.Empty;
		// The header names 28 columns, and each row appends 28 values in the same order, so adding
		// a field means editing both strings together.
		string strFiller = "Num,Name,NameCode,CostValue,Cost,ItemType,Grade,AT,AtStat,HP,HpStat,AddBA,AddCR,AddST,AddAAT,AddAS,AddAR,AddDF,AddMF,AddDG,AddAHP,EquipType,Add1Type,Add1TypeValue,Add2Type,Add2TypeValue,Add3Type,Add3TypeValue";
				int I;
				ItemSwordItem _mySword;
		
for(I=0;I<GameData.Instance._itmeMN._ItemSourceList.Count;I++)
{
		// Each source entry needs an ItemSwordItem component; without one, GetComponent returns
		// null and the field reads below throw.
		_mySword = GameData.Instance._itmeMN._ItemSourceList[I].GetComponent<ItemSwordItem>();
		// Values are joined without quoting, so a comma inside a localized name would add a column
		// when the line is split on commas.
		strFiller = strFiller + "\n" + _mySword._num + "," + Localization.Get(_mySword._name) + "," + _mySword._name + ","+_mySword._costValue+","+_mySword._cost + ","+_mySword._itemType+","+_mySword._grade+","+_mySword._at+","+_mySword._atStat+","+_mySword._hp+","+_mySword._hpStat+","+_mySword._addBA+","+_mySword._addCR+","+_mySword._addST+","+_mySword._addAAT+","+_mySword._addAS+","+_mySword._addAR+","+_mySword._addDF+","+_mySword._addMF+","+_mySword._addDG+","+_mySword._addAHP+","+_mySword._equipType+","+_mySword._add1Type+","+_mySword._add1TypeValue+","+_mySword._add2Type+","+_mySword._add2TypeValue+","+_mySword._add3Type+","+_mySword._add3TypeValue;
}		
				strDatter = string.Format("{0}",strFiller);
				WriteData(strDatter);
		}
		
		public void WriteData(string strData)
		{
				// FileMode.Create truncates an existing Data.txt; the relative path resolves
				// against the working directory, which in the editor is the project folder.
				FileStream fs = new FileStream(m_strPath + "Data.txt", FileMode.Create, FileAccess.Write);
				// Encoding.Unicode writes UTF-16 little-endian with a byte-order mark.
				StreamWriter writer = new StreamWriter(fs, System.Text.Encoding.Unicode);		
				
				writer.WriteLine(strData);
				// Closing the writer flushes it and also closes the underlying FileStream.
				writer.Close();
		}

		public void Parse()
		{
				// The asset is loaded by name without the .txt extension; if it is missing,
				// textAsset is null and reading .text throws.
				TextAsset textAsset = Resources.Load("Data",typeof(TextAsset)) as TextAsset;
				StringReader stringReader  = new StringReader(textAsset.text);

				string _idLine = stringReader.ReadLine();

				while(_idLine != null){
						string[] splitValues = _idLine.Split(new char[] {','});
						if(splitValues.Length == 0){
								stringReader.Close();
								return;
						}


						_idLine = stringReader.ReadLine();
				} 
				
		}
				// Update is called once per frame
		void Update () 
		{
		
		}
}
