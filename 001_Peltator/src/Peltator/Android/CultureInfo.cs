/*
 * Reads the language of the device's current locale from an Android Context once, at construction,
 * and keeps its two- and three-letter codes as plain strings. Two nested enums list language codes
 * by member name, and each member carries a StringValue attribute holding a display name.
 * GetISO2Culture and GetISO3Culture turn the stored code into an enum member by scanning every
 * member and comparing its name to the code without regard to case, falling back to EN or ENG when
 * nothing matches. GetCultureName runs those lookups and reads the matched member's display name
 * through GetStringValue, while GetCultureString hands back the raw stored code.
 */
using System;

namespace Peltator.Android
{
	/// <summary>
	/// Each instance keeps only the two code strings taken from the Context, not the Context
	/// itself, so every later call reflects the locale as it was when the constructor ran.
	/// </summary>
	public class CultureInfo
	{
		#region Enums
		/// <summary>
		/// Chooses which code set a call works with; GetCultureString and GetCultureName test only
		/// for ISO2, so ISO3 and any other value, including an out-of-range cast integer, take the
		/// three-letter path.
		/// </summary>
		public enum Standard
		{
			/// <summary>
			/// ISO2 is 0 and ISO3 is implicitly 1.
			/// </summary>
			ISO2 = 0, ISO3
		};

		// [ISO-639-1] Language code list
		public enum ISO2
		{
			/// <summary>
			/// Lookups match locale codes against these member names as text, so renaming a member
			/// changes which code it matches; numeric values start at 0 and rise in declaration
			/// order. A locale reporting "he", "id" or "yi" matches no member here, because the
			/// members for those languages are IW, IN and JI, and so it falls back to EN.
			/// </summary>
			[StringValue("Afar")]
			AA = 0,
			[StringValue("Abkhazian")]
			AB,
			[StringValue("Afrikaans")]
			AF,
			[StringValue("Amharic")]
			AM,
			[StringValue("Arabic")]
			AR,
			[StringValue("Assamese")]
			AS,
			[StringValue("Aymara")]
			AY,
			[StringValue("Azerbaijani")]
			AZ,
			[StringValue("Bashkir")]
			BA,
			[StringValue("Byelorussian")]
			BE,
			[StringValue("Bulgarian")]
			BG,
			[StringValue("Bihari")]
			BH,
			[StringValue("Bislama")]
			BI,
			[StringValue("Bengali/Bangla")]
			BN,
			[StringValue("Tibetan")]
			BO,
			[StringValue("Breton")]
			BR,
			[StringValue("Catalan")]
			CA,
			[StringValue("Corsican")]
			CO,
			[StringValue("Czech")]
			CS,
			[StringValue("Welsh")]
			CY,
			[StringValue("Danish")]
			DA,
			[StringValue("German")]
			DE,
			[StringValue("Bhutani")]
			DZ,
			[StringValue("Greek")]
			EL,
			[StringValue("English/American")]
			EN,
			[StringValue("Esperanto")]
			EO,
			[StringValue("Spanish")]
			ES,
			[StringValue("Estonian")]
			ET,
			[StringValue("Basque")]
			EU,
			[StringValue("Persian")]
			FA,
			[StringValue("Finnish")]
			FI,
			[StringValue("Fiji")]
			FJ,
			[StringValue("Faeroese")]
			FO,
			[StringValue("French")]
			FR,
			[StringValue("Frisian")]
			FY,
			[StringValue("Irish")]
			GA,
			[StringValue("Gaelic/Scots/Gaelic")]
			GD,
			[StringValue("Galician")]
			GL,
			[StringValue("Guarani")]
			GN,
			[StringValue("Gujarati")]
			GU,
			[StringValue("Hausa")]
			HA,
			[StringValue("Hindi")]
			HI,
			[StringValue("Croatian")]
			HR,
			[StringValue("Hungarian")]
			HU,
			[StringValue("Armenian")]
			HY,
			[StringValue("Interlingua")]
			IA,
			[StringValue("Interlingue")]
			IE,
			[StringValue("Inupiak")]
			IK,
			[StringValue("Indonesian")]
			IN,
			[StringValue("Icelandic")]
			IS,
			[StringValue("Italian")]
			IT,
			[StringValue("Hebrew")]
			IW,
			[StringValue("Japanese")]
			JA,
			[StringValue("Yiddish")]
			JI,
			[StringValue("Javanese")]
			JW,
			[StringValue("Georgian")]
			KA,
			[StringValue("Kazakh")]
			KK,
			[StringValue("Greenlandic")]
			KL,
			[StringValue("Cambodian")]
			KM,
			[StringValue("Kannada")]
			KN,
			[StringValue("Korean")]
			KO,
			[StringValue("Kashmiri")]
			KS,
			[StringValue("Kurdish")]
			KU,
			[StringValue("Kirghiz")]
			KY,
			[StringValue("Latin")]
			LA,
			[StringValue("Lingala")]
			LN,
			[StringValue("Laothian")]
			LO,
			[StringValue("Lithuanian")]
			LT,
			[StringValue("Latvian/Lettish")]
			LV,
			[StringValue("Malagasy")]
			MG,
			[StringValue("Maori")]
			MI,
			[StringValue("Macedonian")]
			MK,
			[StringValue("Malayalam")]
			ML,
			[StringValue("Mongolian")]
			MN,
			[StringValue("Moldavian")]
			MO,
			[StringValue("Marathi")]
			MR,
			[StringValue("Malay")]
			MS,
			[StringValue("Maltese")]
			MT,
			[StringValue("Burmese")]
			MY,
			[StringValue("Nauru")]
			NA,
			[StringValue("Nepali")]
			NE,
			[StringValue("Dutch")]
			NL,
			[StringValue("Norwegian")]
			NO,
			[StringValue("Occitan")]
			OC,
			[StringValue("Oromo/Afan")]
			OM,
			[StringValue("Oriya")]
			OR,
			[StringValue("Punjabi")]
			PA,
			[StringValue("Polish")]
			PL,
			[StringValue("Pashto/Pushto")]
			PS,
			[StringValue("Portuguese")]
			PT,
			[StringValue("Quechua")]
			QU,
			[StringValue("Rhaeto-Romance")]
			RM,
			[StringValue("Kirundi")]
			RN,
			[StringValue("Romanian")]
			RO,
			[StringValue("Russian")]
			RU,
			[StringValue("Kinyarwanda")]
			RW,
			[StringValue("Sanskrit")]
			SA,
			[StringValue("Sindhi")]
			SD,
			[StringValue("Sangro")]
			SG,
			[StringValue("Serbo-Croatian")]
			SH,
			[StringValue("Singhalese")]
			SI,
			[StringValue("Slovak")]
			SK,
			[StringValue("Slovenian")]
			SL,
			[StringValue("Samoan")]
			SM,
			[StringValue("Shona")]
			SN,
			[StringValue("Somali")]
			SO,
			[StringValue("Albanian")]
			SQ,
			[StringValue("Serbian")]
			SR,
			[StringValue("Siswati")]
			SS,
			[StringValue("Sesotho")]
			ST,
			[StringValue("Sudanese")]
			SU,
			[StringValue("Swedish")]
			SV,
			[StringValue("Swahili")]
			SW,
			[StringValue("Tamil")]
			TA,
			[StringValue("Tegulu")]
			TE,
			[StringValue("Tajik")]
			TG,
			[StringValue("Thai")]
			TH,
			[StringValue("Tigrinya")]
			TI,
			[StringValue("Turkmen")]
			TK,
			[StringValue("Tagalog")]
			TL,
			[StringValue("Setswana")]
			TN,
			[StringValue("Tonga")]
			TO,
			[StringValue("Turkish")]
			TR,
			[StringValue("Tsonga")]
			TS,
			[StringValue("Tatar")]
			TT,
			[StringValue("Twi")]
			TW,
			[StringValue("Ukrainian")]
			UK,
			[StringValue("Urdu")]
			UR,
			[StringValue("Uzbek")]
			UZ,
			[StringValue("Vietnamese")]
			VI,
			[StringValue("Volapuk")]
			VO,
			[StringValue("Wolof")]
			WO,
			[StringValue("Xhosa")]
			XH,
			[StringValue("Yoruba")]
			YO,
			[StringValue("Chinese")]
			ZH,
			[StringValue("Zulu")]
			ZU
		};

		// [ISO 639-2] Language code list
		public enum ISO3
		{
			/// <summary>
			/// Values start at 0 and follow declaration order, which runs alphabetically by display
			/// name rather than by code, so ordering by numeric value does not order by code.
			/// Several languages have more than one member (ALB and SQI are both "Albanian"), and
			/// several distinct codes share one display name (ENG, ENM and ANG are all "English").
			/// Matching is by member name, so each code finds its own member, but the display name
			/// alone cannot tell such members apart.
			/// </summary>
			[StringValue("Abkhazian")]
			ABK = 0,
			[StringValue("Achinese")]
			ACE,
			[StringValue("Acoli")]
			ACH,
			[StringValue("Adangme")]
			ADA,
			[StringValue("Afar")]
			AAR,
			[StringValue("Afrihili")]
			AFH,
			[StringValue("Afrikaans")]
			AFR,
			[StringValue("Afro-Asiatic")]
			AFA,
			[StringValue("Akan")]
			AKA,
			[StringValue("Akkadian")]
			AKK,
			[StringValue("Albanian")]
			ALB,
			[StringValue("Albanian")]
			SQI,
			[StringValue("Aleut")]
			ALE,
			[StringValue("Algonquian languages")]
			ALG,
			[StringValue("Altaic")]
			TUT,
			[StringValue("Amharic")]
			AMH,
			[StringValue("Apache languages")]
			APA,
			[StringValue("Arabic")]
			ARA,
			[StringValue("Aramaic")]
			ARC,
			[StringValue("Arapaho")]
			ARP,
			[StringValue("Araucanian")]
			ARN,
			[StringValue("Arawak")]
			ARW,
			[StringValue("Armenian")]
			ARM,
			[StringValue("Armenian")]
			HYE,
			[StringValue("Artificial")]
			ART,
			[StringValue("Assamese")]
			ASM,
			[StringValue("Athapascan languages")]
			ATH,
			[StringValue("Austronesian")]
			MAP,
			[StringValue("Avaric")]
			AVA,
			[StringValue("Avestan")]
			AVE,
			[StringValue("Awadhi")]
			AWA,
			[StringValue("Aymara")]
			AYM,
			[StringValue("Azerbaijani")]
			AZE,
			[StringValue("Aztec")]
			NAH,
			[StringValue("Balinese")]
			BAN,
			[StringValue("Baltic")]
			BAT,
			[StringValue("Baluchi")]
			BAL,
			[StringValue("Bambara")]
			BAM,
			[StringValue("Bamileke languages")]
			BAI,
			[StringValue("Banda")]
			BAD,
			[StringValue("Bantu")]
			BNT,
			[StringValue("Basa")]
			BAS,
			[StringValue("Bashkir")]
			BAK,
			[StringValue("Basque")]
			BAQ,
			[StringValue("Basque")]
			EUS,
			[StringValue("Beja")]
			BEJ,
			[StringValue("Bemba")]
			BEM,
			[StringValue("Bengali")]
			BEN,
			[StringValue("Berber")]
			BER,
			[StringValue("Bhojpuri")]
			BHO,
			[StringValue("Bihari")]
			BIH,
			[StringValue("Bikol")]
			BIK,
			[StringValue("Bini")]
			BIN,
			[StringValue("Bislama")]
			BIS,
			[StringValue("Braj")]
			BRA,
			[StringValue("Breton")]
			BRE,
			[StringValue("Buginese")]
			BUG,
			[StringValue("Bulgarian")]
			BUL,
			[StringValue("Buriat")]
			BUA,
			[StringValue("Burmese")]
			BUR,
			[StringValue("Burmese")]
			MYA,
			[StringValue("Byelorussian")]
			BEL,
			[StringValue("Caddo")]
			CAD,
			[StringValue("Carib")]
			CAR,
			[StringValue("Catalan")]
			CAT,
			[StringValue("Caucasian")]
			CAU,
			[StringValue("Cebuano")]
			CEB,
			[StringValue("Celtic")]
			CEL,
			[StringValue("Central American Indian")]
			CAI,
			[StringValue("Chagatai")]
			CHG,
			[StringValue("Chamorro")]
			CHA,
			[StringValue("Chechen")]
			CHE,
			[StringValue("Cherokee")]
			CHR,
			[StringValue("Cheyenne")]
			CHY,
			[StringValue("Chibcha")]
			CHB,
			[StringValue("Chinese")]
			CHI,
			[StringValue("Chinese")]
			ZHO,
			[StringValue("Chinook jargon")]
			CHN,
			[StringValue("Choctaw")]
			CHO,
			[StringValue("Church Slavic")]
			CHU,
			[StringValue("Chuvash")]
			CHV,
			[StringValue("Coptic")]
			COP,
			[StringValue("Cornish")]
			COR,
			[StringValue("Corsican")]
			COS,
			[StringValue("Cree")]
			CRE,
			[StringValue("Creek")]
			MUS,
			[StringValue("Creoles and Pidgins")]
			CRP,
			[StringValue("Croatian")]
			HRV,
			[StringValue("Cushitic")]
			CUS,
			[StringValue("Czech")]
			CES,
			[StringValue("Czech")]
			CZE,
			[StringValue("Dakota")]
			DAK,
			[StringValue("Danish")]
			DAN,
			[StringValue("Delaware")]
			DEL,
			[StringValue("Dinka")]
			DIN,
			[StringValue("Divehi")]
			DIV,
			[StringValue("Dogri")]
			DOI,
			[StringValue("Dravidian")]
			DRA,
			[StringValue("Duala")]
			DUA,
			[StringValue("Dutch")]
			DUT,
			[StringValue("Dutch")]
			NLD,
			[StringValue("Dutch")]
			DUM,
			[StringValue("Dyula")]
			DYU,
			[StringValue("Dzongkha")]
			DZO,
			[StringValue("Efik")]
			EFI,
			[StringValue("Egyptian")]
			EGY,
			[StringValue("Ekajuk")]
			EKA,
			[StringValue("Elamite")]
			ELX,
			/// <summary>
			/// GetISO3Culture starts from this member, so it is returned for any three-letter code
			/// that matches no member name; GetCultureName(Standard.ISO3) then yields "English".
			/// </summary>
			[StringValue("English")]
			ENG,
			[StringValue("English")]
			ENM,
			[StringValue("English")]
			ANG,
			[StringValue("Eskimo ")]
			ESK,
			[StringValue("Esperanto")]
			EPO,
			[StringValue("Estonian")]
			EST,
			[StringValue("Ewe")]
			EWE,
			[StringValue("Ewondo")]
			EWO,
			[StringValue("Fang")]
			FAN,
			[StringValue("Fanti")]
			FAT,
			[StringValue("Faroese")]
			FAO,
			[StringValue("Fijian")]
			FIJ,
			[StringValue("Finnish")]
			FIN,
			[StringValue("Finno-Ugrian")]
			FIU,
			[StringValue("Fon")]
			FON,
			[StringValue("French")]
			FRA,
			[StringValue("French")]
			FRE,
			[StringValue("Frisian")]
			FRY,
			[StringValue("Fulah")]
			FUL,
			[StringValue("Ga")]
			GAA,
			[StringValue("Gaelic (Scots)")]
			GAE,
			[StringValue("Gaelic (Scots)")]
			GDH,
			[StringValue("Gaelic (Scots)")]
			GLA,
			[StringValue("Gallegan")]
			GLG,
			[StringValue("Ganda")]
			LUG,
			[StringValue("Gayo")]
			GAY,
			[StringValue("Geez")]
			GEZ,
			[StringValue("Georgian")]
			GEO,
			[StringValue("Georgian")]
			KAT,
			[StringValue("German")]
			DEU,
			[StringValue("German")]
			GER,
			[StringValue("German")]
			GMH,
			[StringValue("German")]
			GOH,
			[StringValue("Germanic")]
			GEM,
			[StringValue("Gilbertese")]
			GIL,
			[StringValue("Gondi")]
			GON,
			[StringValue("Gothic")]
			GOT,
			[StringValue("Grebo")]
			GRB,
			[StringValue("Greek")]
			GRC,
			[StringValue("Greek")]
			ELL,
			[StringValue("Greek")]
			GRE,
			[StringValue("Greenlandic")]
			KAL,
			[StringValue("Guarani")]
			GRN,
			[StringValue("Gujarati")]
			GUJ,
			[StringValue("Haida")]
			HAI,
			[StringValue("Hausa")]
			HAU,
			[StringValue("Hawaiian")]
			HAW,
			[StringValue("Hebrew")]
			HEB,
			[StringValue("Herero")]
			HER,
			[StringValue("Hiligaynon")]
			HIL,
			[StringValue("Himachali")]
			HIM,
			[StringValue("Hindi")]
			HIN,
			[StringValue("Hiri Motu")]
			HMO,
			[StringValue("Hungarian")]
			HUN,
			[StringValue("Hupa")]
			HUP,
			[StringValue("Iban")]
			IBA,
			[StringValue("Icelandic")]
			ICE,
			[StringValue("Icelandic")]
			ISL,
			[StringValue("Igbo")]
			IBO,
			[StringValue("Ijo")]
			IJO,
			[StringValue("Iloko")]
			ILO,
			[StringValue("Indic")]
			INC,
			[StringValue("Indo-European")]
			INE,
			[StringValue("Indonesian")]
			IND,
			[StringValue("Interlingua")]
			INA,
			[StringValue("Inuktitut")]
			IKU,
			[StringValue("Inupiak")]
			IPK,
			[StringValue("Iranian")]
			IRA,
			[StringValue("Irish")]
			GAI,
			[StringValue("Irish")]
			IRI,
			[StringValue("Irish")]
			GLE,
			[StringValue("Iroquoian languages")]
			IRO,
			[StringValue("Italian")]
			ITA,
			[StringValue("Japanese")]
			JPN,
			[StringValue("Javanese")]
			JAV,
			[StringValue("Javanese")]
			JAW,
			[StringValue("Judeo-Arabic")]
			JRB,
			[StringValue("Judeo-Persian")]
			JPR,
			[StringValue("Kabyle")]
			KAB,
			[StringValue("Kachin")]
			KAC,
			[StringValue("Kamba")]
			KAM,
			[StringValue("Kannada")]
			KAN,
			[StringValue("Kanuri")]
			KAU,
			[StringValue("Kara-Kalpak")]
			KAA,
			[StringValue("Karen")]
			KAR,
			[StringValue("Kashmiri")]
			KAS,
			[StringValue("Kawi")]
			KAW,
			[StringValue("Kazakh")]
			KAZ,
			[StringValue("Khasi")]
			KHA,
			[StringValue("Khmer")]
			KHM,
			[StringValue("Khoisan ")]
			KHI,
			[StringValue("Khotanese")]
			KHO,
			[StringValue("Kikuyu")]
			KIK,
			[StringValue("Kinyarwanda")]
			KIN,
			[StringValue("Kirghiz")]
			KIR,
			[StringValue("Komi")]
			KOM,
			[StringValue("Kongo")]
			KON,
			[StringValue("Konkani")]
			KOK,
			[StringValue("Korean")]
			KOR,
			[StringValue("Kpelle")]
			KPE,
			[StringValue("Kru")]
			KRO,
			[StringValue("Kuanyama")]
			KUA,
			[StringValue("Kumyk")]
			KUM,
			[StringValue("Kurdish")]
			KUR,
			[StringValue("Kurukh")]
			KRU,
			[StringValue("Kusaie")]
			KUS,
			[StringValue("Kutenai")]
			KUT,
			[StringValue("Ladino")]
			LAD,
			[StringValue("Lahnda")]
			LAH,
			[StringValue("Lamba")]
			LAM,
			[StringValue("Lao")]
			LAO,
			[StringValue("Latin")]
			LAT,
			[StringValue("Latvian")]
			LAV,
			[StringValue("Lezghian")]
			LEZ,
			[StringValue("Lingala")]
			LIN,
			[StringValue("Lithuanian")]
			LIT,
			[StringValue("Lozi")]
			LOZ,
			[StringValue("Luba-Katanga")]
			LUB,
			[StringValue("Luiseno")]
			LUI,
			[StringValue("Lunda")]
			LUN,
			[StringValue("Luo (Kenya and Tanzania)")]
			LUO,
			[StringValue("Macedonian")]
			MAC,
			[StringValue("Macedonian")]
			MKD,
			[StringValue("Madurese")]
			MAD,
			[StringValue("Magahi")]
			MAG,
			[StringValue("Maithili")]
			MAI,
			[StringValue("Malagasy")]
			MLG,
			[StringValue("Malay")]
			MAY,
			[StringValue("Malay")]
			MSA,
			[StringValue("Malayalam")]
			MAL,
			[StringValue("Maltese")]
			MLT,
			[StringValue("Mandingo")]
			MAN,
			[StringValue("Manipuri")]
			MNI,
			[StringValue("Manobo languages")]
			MNO,
			[StringValue("Manx")]
			MAX,
			[StringValue("Maori")]
			MAO,
			[StringValue("Maori")]
			MRI,
			[StringValue("Marathi")]
			MAR,
			[StringValue("Mari")]
			CHM,
			[StringValue("Marshall")]
			MAH,
			[StringValue("Marwari")]
			MWR,
			[StringValue("Masai")]
			MAS,
			[StringValue("Mayan languages")]
			MYN,
			[StringValue("Mende")]
			MEN,
			[StringValue("Micmac")]
			MIC,
			[StringValue("Minangkabau")]
			MIN,
			[StringValue("Miscellaneous")]
			MIS,
			[StringValue("Mohawk")]
			MOH,
			[StringValue("Moldavian")]
			MOL,
			[StringValue("Mon-Kmer ")]
			MKH,
			[StringValue("Mongo")]
			LOL,
			[StringValue("Mongolian")]
			MON,
			[StringValue("Mossi")]
			MOS,
			[StringValue("Multiple languages")]
			MUL,
			[StringValue("Munda languages")]
			MUN,
			[StringValue("Nauru")]
			NAU,
			[StringValue("Navajo")]
			NAV,
			[StringValue("North Ndebele")]
			NDE,
			[StringValue("South Ndebele")]
			NBL,
			[StringValue("Ndongo")]
			NDO,
			[StringValue("Nepali")]
			NEP,
			[StringValue("Newari")]
			NEW,
			[StringValue("Niger-Kordofanian")]
			NIC,
			[StringValue("Nilo-Saharan")]
			SSA,
			[StringValue("Niuean")]
			NIU,
			[StringValue("Norse")]
			NON,
			[StringValue("North American Indian")]
			NAI,
			[StringValue("Norwegian")]
			NOR,
			[StringValue("Nynorsk")]
			NNO,
			[StringValue("Nubian languages")]
			NUB,
			[StringValue("Nyamwezi")]
			NYM,
			[StringValue("Nyanja")]
			NYA,
			[StringValue("Nyankole")]
			NYN,
			[StringValue("Nyoro")]
			NYO,
			[StringValue("Nzima")]
			NZI,
			[StringValue("Ojibwa")]
			OJI,
			[StringValue("Oriya")]
			ORI,
			[StringValue("Oromo")]
			ORM,
			[StringValue("Osage")]
			OSA,
			[StringValue("Ossetic")]
			OSS,
			[StringValue("Otomian languages")]
			OTO,
			[StringValue("Pahlavi")]
			PAL,
			[StringValue("Palauan")]
			PAU,
			[StringValue("Pali")]
			PLI,
			[StringValue("Pampanga")]
			PAM,
			[StringValue("Pangasinan")]
			PAG,
			[StringValue("Panjabi")]
			PAN,
			[StringValue("Papiamento")]
			PAP,
			[StringValue("Papuan-Australian")]
			PAA,
			[StringValue("Persian")]
			FAS,
			[StringValue("Persian")]
			PER,
			[StringValue("Persian")]
			PEO,
			[StringValue("Phoenician")]
			PHN,
			[StringValue("Polish")]
			POL,
			[StringValue("Ponape")]
			PON,
			[StringValue("Portuguese")]
			POR,
			[StringValue("Prakrit languages")]
			PRA,
			[StringValue("Provencal")]
			PRO,
			[StringValue("Pushto")]
			PUS,
			[StringValue("Quechua")]
			QUE,
			[StringValue("Rhaeto-Romance")]
			ROH,
			[StringValue("Rajasthani")]
			RAJ,
			[StringValue("Rarotongan")]
			RAR,
			[StringValue("Romance ")]
			ROA,
			[StringValue("Romanian")]
			RON,
			[StringValue("Romanian")]
			RUM,
			[StringValue("Romany")]
			ROM,
			[StringValue("Rundi")]
			RUN,
			[StringValue("Russian")]
			RUS,
			[StringValue("Salishan languages")]
			SAL,
			[StringValue("Samaritan Aramaic")]
			SAM,
			[StringValue("Sami languages")]
			SMI,
			[StringValue("Samoan")]
			SMO,
			[StringValue("Sandawe")]
			SAD,
			[StringValue("Sango")]
			SAG,
			[StringValue("Sanskrit")]
			SAN,
			[StringValue("Sardinian")]
			SRD,
			[StringValue("Scots")]
			SCO,
			[StringValue("Selkup")]
			SEL,
			[StringValue("Semitic")]
			SEM,
			[StringValue("Serbian")]
			SRP,
			[StringValue("Serbo-Croatian")]
			SCR,
			[StringValue("Serer")]
			SRR,
			[StringValue("Shan")]
			SHN,
			[StringValue("Shona")]
			SNA,
			[StringValue("Sidamo")]
			SID,
			[StringValue("Siksika")]
			BLA,
			[StringValue("Sindhi")]
			SND,
			[StringValue("Singhalese")]
			SIN,
			[StringValue("Sino-Tibetan")]
			SIT,
			[StringValue("Siouan languages")]
			SIO,
			[StringValue("Slavic")]
			SLA,
			[StringValue("Siswant")]
			SSW,
			[StringValue("Slovak")]
			SLK,
			[StringValue("Slovak")]
			SLO,
			[StringValue("Slovenian")]
			SLV,
			[StringValue("Sogdian")]
			SOG,
			[StringValue("Somali")]
			SOM,
			[StringValue("Songhai")]
			SON,
			[StringValue("Sorbian languages")]
			WEN,
			[StringValue("Northern Sotho")]
			NSO,
			[StringValue("Southern Sotho")]
			SOT,
			[StringValue("South American Indian (Other)")]
			SAI,
			[StringValue("Spanish")]
			ESL,
			[StringValue("Spanish")]
			SPA,
			[StringValue("Sukuma")]
			SUK,
			[StringValue("Sumerian")]
			SUX,
			[StringValue("Sudanese")]
			SUN,
			[StringValue("Susu")]
			SUS,
			[StringValue("Swahili")]
			SWA,
			[StringValue("Swedish")]
			SVE,
			[StringValue("Swedish")]
			SWE,
			[StringValue("Syriac")]
			SYR,
			[StringValue("Tagalog")]
			TGL,
			[StringValue("Tahitian")]
			TAH,
			[StringValue("Tajik")]
			TGK,
			[StringValue("Tamashek")]
			TMH,
			[StringValue("Tamil")]
			TAM,
			[StringValue("Tatar")]
			TAT,
			[StringValue("Telugu")]
			TEL,
			[StringValue("Tereno")]
			TER,
			[StringValue("Thai")]
			THA,
			[StringValue("Tibetan")]
			BOD,
			[StringValue("Tibetan")]
			TIB,
			[StringValue("Tigre")]
			TIG,
			[StringValue("Tigrinya")]
			TIR,
			[StringValue("Timne")]
			TEM,
			[StringValue("Tivi")]
			TIV,
			[StringValue("Tlingit")]
			TLI,
			[StringValue("Tonga (Nyasa)")]
			TOG,
			[StringValue("Tonga (Tonga Islands)")]
			TON,
			[StringValue("Truk")]
			TRU,
			[StringValue("Tsimshian")]
			TSI,
			[StringValue("Tsonga")]
			TSO,
			[StringValue("Tswana")]
			TSN,
			[StringValue("Tumbuka")]
			TUM,
			[StringValue("Turkish")]
			TUR,
			[StringValue("Turkish")]
			OTA,
			[StringValue("Turkmen")]
			TUK,
			[StringValue("Tuvinian")]
			TYV,
			[StringValue("Twi")]
			TWI,
			[StringValue("Ugaritic")]
			UGA,
			[StringValue("Uighur")]
			UIG,
			[StringValue("Ukrainian")]
			UKR,
			[StringValue("Umbundu")]
			UMB,
			[StringValue("Undetermined")]
			UND,
			[StringValue("Urdu")]
			URD,
			[StringValue("Uzbek")]
			UZB,
			[StringValue("Vai")]
			VAI,
			[StringValue("Venda")]
			VEN,
			[StringValue("Vietnamese")]
			VIE,
			[StringValue("Volapük")]
			VOL,
			[StringValue("Votic")]
			VOT,
			[StringValue("Wakashan languages")]
			WAK,
			[StringValue("Walamo")]
			WAL,
			[StringValue("Waray")]
			WAR,
			[StringValue("Washo")]
			WAS,
			[StringValue("Welsh")]
			CYM,
			[StringValue("Welsh")]
			WEL,
			[StringValue("Wolof")]
			WOL,
			[StringValue("Xhosa")]
			XHO,
			[StringValue("Yakut")]
			SAH,
			[StringValue("Yao")]
			YAO,
			[StringValue("Yap")]
			YAP,
			[StringValue("Yiddish")]
			YID,
			[StringValue("Yoruba")]
			YOR,
			[StringValue("Zapotec")]
			ZAP,
			[StringValue("Zenaga")]
			ZEN,
			[StringValue("Zhuang")]
			ZHA,
			[StringValue("Zulu")]
			ZUL,
			[StringValue("Zuni")]
			ZUN
		};
		#endregion

		/// <summary>
		/// Hold the result of the most recent lookup; they are written by GetCultureName and by the
		/// GetISO2Culture and GetISO3Culture scans, but each public getter runs its scan again
		/// rather than reading them.
		/// </summary>
		private ISO2 m_ISO2Enum;
		private ISO3 m_ISO3Enum;

		/// <summary>
		/// The constructor always replaces these initial values with the locale's codes, so the
		/// blank strings are never the state of a finished instance.
		/// </summary>
		private string m_ISO2String = "  ";
		private string m_ISO3String = "   ";
		
		/// <summary>
		/// Takes a snapshot of the locale language from the context's resource configuration; a
		/// locale change after this call is not seen by the instance.
		/// </summary>
		public CultureInfo(global::Android.Content.Context context)
		{
			// Uses the single primary Locale of the configuration, so only its language part is
			// kept; region and variant are ignored by everything in this class.
			var locale = context.Resources.Configuration.Locale;
			m_ISO2String = locale.Language;
			// Java's locale API throws a MissingResourceException from ISO3Language when the
			// language has no three-letter code, and that exception leaves this constructor, so no
			// instance is created in that case.
			m_ISO3String = locale.ISO3Language;
		}

		/// <summary>
		/// Returns the stored code exactly as the locale reported it, with no lookup, so a code
		/// that matches no enum member still comes back here as it is; for an English locale that
		/// is "en" for ISO2 and "eng" for any other Standard.
		/// </summary>
		public string GetCultureString(Standard standard)
		{
			if (standard == Standard.ISO2)
				return m_ISO2String;
			else
				return m_ISO3String;
		}
		/// <summary>
		/// Defaults to the two-letter code.
		/// </summary>
		public string GetCultureString()
		{
			return GetCultureString(Standard.ISO2);
		}
		/// <summary>
		/// Finds the two-letter member and returns its display name. Worked case: a stored code of
		/// "de" matches DE and gives "German"; a stored code of "xx" matches nothing, falls back to
		/// EN and gives "English/American".
		/// </summary>
		public string GetCultureName()
		{
			m_ISO2Enum = GetISO2Culture();
			return m_ISO2Enum.GetStringValue();
		}
		/// <summary>
		/// The ISO2 case hands off to the parameterless overload; every other Standard resolves the
		/// three-letter code. Worked case: "deu" matches DEU and gives "German", and "ger" would
		/// match GER and also give "German".
		/// </summary>
		public string GetCultureName(Standard standard)
		{
			if (standard == Standard.ISO2)
				return GetCultureName();
			m_ISO3Enum = GetISO3Culture();
			return m_ISO3Enum.GetStringValue();
		}
		/// <summary>
		/// Runs a linear scan over every ISO2 member. Enum.GetValues returns them ordered by
		/// underlying value, which here is declaration order, and since member names are unique at
		/// most one can match, so the order does not change the result.
		/// </summary>
		public ISO2 GetISO2Culture()
		{
			// Starting from EN means an unmatched code, an empty string or a code such as "he"
			// returns EN rather than throwing or returning an undefined value.
			ISO2 retCulture = ISO2.EN;
			foreach (ISO2 found in Enum.GetValues(typeof(ISO2)))
			{
				// ToString on a member gives its name, such as "DE", and the three-argument
				// string.Compare with true ignores case under the current culture, so "de"
				// compares equal and returns 0.
				if (string.Compare(found.ToString(), m_ISO2String, true) == 0)
				{
					retCulture = found;
					// Stops at the first match because no later member can match as well.
					break;
				}
			}
			// Caches the chosen member in the field even when it is only the fallback, so the
			// field cannot show whether a real match was found.
			m_ISO2Enum = retCulture;
			return retCulture;
		}
		/// <summary>
		/// Same scan as GetISO2Culture but over the three-letter members and the stored
		/// three-letter code, with ENG as the result when nothing matches.
		/// </summary>
		public ISO3 GetISO3Culture()
		{
			ISO3 retCulture = ISO3.ENG;
			// Every member has its own implicit value, so GetValues yields each one once, ordered
			// by value, which here is declaration order.
			foreach (ISO3 found in Enum.GetValues(typeof(ISO3)))
			{
				// Member names are three letters, such as "DEU", so a stored code of "deu"
				// compares equal ignoring case; a code of any other length can never match and
				// ends with ENG.
				if (string.Compare(found.ToString(), m_ISO3String, true) == 0)
				{
					retCulture = found;
					break;
				}
			}
			// Caches the result, fallback included, for the ISO3 path in the same way
			// GetISO2Culture does for two-letter codes.
			m_ISO3Enum = retCulture;
			return retCulture;
		}
	}
}
