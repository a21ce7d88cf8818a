/*
 * Returns one quest short-description string per read-only static property. Each getter passes a
 * fixed key literal to Get and returns Get's result unchanged. Every property name matches its key
 * literal character for character. Nothing is stored between reads, so the properties can be read
 * in any order and this code needs no setup step. The class is static, so callers never create an
 * instance and always read members as ScriptLocalization.QuestShortDescription13 and so on.
 */
namespace I2.Loc
{
    public static partial class ScriptLocalization
    {
        /// <summary>
        /// The property has only a get accessor and no backing field, so Get runs again on every
        /// read and the result is whatever Get returns at that moment for the key. The literal, not
        /// the property name, decides which entry is fetched. Renaming the property leaves the
        /// lookup unchanged. Editing the literal changes it, even though callers still use the same
        /// name.
        /// </summary>
        public static string QuestShortDescription129 { get { return Get("QuestShortDescription129"); } }
        /// <summary>
        /// The entries are sorted by character, not by number. That is why 13 comes after 129: the
        /// keys match up to "12" and "13", and '2' sorts before '3'. The order has no effect on
        /// behavior. It only lets a reader find an entry by scanning, so a new entry should follow
        /// the same character order.
        /// </summary>
        public static string QuestShortDescription13 { get { return Get("QuestShortDescription13"); } }
        /// <summary>
        /// The numbering skips values. No property exists for 130, and 134 and 136 are skipped a
        /// little further on. Code that builds a property name from a quest number cannot assume
        /// every number has an entry here. Reading ScriptLocalization.QuestShortDescription130 does
        /// not compile.
        /// </summary>
        public static string QuestShortDescription131 { get { return Get("QuestShortDescription131"); } }
        public static string QuestShortDescription132 { get { return Get("QuestShortDescription132"); } }
        public static string QuestShortDescription133 { get { return Get("QuestShortDescription133"); } }
        public static string QuestShortDescription135 { get { return Get("QuestShortDescription135"); } }
        public static string QuestShortDescription137 { get { return Get("QuestShortDescription137"); } }
        public static string QuestShortDescription138 { get { return Get("QuestShortDescription138"); } }
        public static string QuestShortDescription139 { get { return Get("QuestShortDescription139"); } }
        /// <summary>
        /// 14 follows 139 because '3' sorts before '4' at the same position. It comes before 140
        /// because "14" is a prefix of "140", and a shorter prefix sorts first. The same two rules
        /// place every shorter number in this list.
        /// </summary>
        public static string QuestShortDescription14 { get { return Get("QuestShortDescription14"); } }
        public static string QuestShortDescription140 { get { return Get("QuestShortDescription140"); } }
        public static string QuestShortDescription141 { get { return Get("QuestShortDescription141"); } }
        /// <summary>
        /// After 141 the list jumps to 144, so 142 and 143 have no property. Each remaining key
        /// still appears exactly once. The compiler rejects a second property with the same name
        /// anywhere in the class, but it does not check that two different names use different
        /// literals.
        /// </summary>
        public static string QuestShortDescription144 { get { return Get("QuestShortDescription144"); } }
        public static string QuestShortDescription145 { get { return Get("QuestShortDescription145"); } }
        public static string QuestShortDescription146 { get { return Get("QuestShortDescription146"); } }
        public static string QuestShortDescription147 { get { return Get("QuestShortDescription147"); } }
        public static string QuestShortDescription149 { get { return Get("QuestShortDescription149"); } }
        /// <summary>
        /// 15 sits after 149, and 148 is skipped just before it. A maintainer looking for a nearby
        /// number should expect such holes rather than a continuous run.
        /// </summary>
        public static string QuestShortDescription15 { get { return Get("QuestShortDescription15"); } }
        public static string QuestShortDescription150 { get { return Get("QuestShortDescription150"); } }
        public static string QuestShortDescription151 { get { return Get("QuestShortDescription151"); } }
        public static string QuestShortDescription152 { get { return Get("QuestShortDescription152"); } }
        public static string QuestShortDescription153 { get { return Get("QuestShortDescription153"); } }
        public static string QuestShortDescription154 { get { return Get("QuestShortDescription154"); } }
        public static string QuestShortDescription156 { get { return Get("QuestShortDescription156"); } }
        public static string QuestShortDescription157 { get { return Get("QuestShortDescription157"); } }
        public static string QuestShortDescription158 { get { return Get("QuestShortDescription158"); } }
        public static string QuestShortDescription159 { get { return Get("QuestShortDescription159"); } }
        public static string QuestShortDescription16 { get { return Get("QuestShortDescription16"); } }
        public static string QuestShortDescription160 { get { return Get("QuestShortDescription160"); } }
        public static string QuestShortDescription161 { get { return Get("QuestShortDescription161"); } }
        /// <summary>
        /// 162 and 163 are skipped between 161 and 164. Each getter is a single call with a string
        /// literal, so adding an entry for a skipped number means writing one more line of the same
        /// shape. Its key must be copied exactly into the literal.
        /// </summary>
        public static string QuestShortDescription164 { get { return Get("QuestShortDescription164"); } }
        public static string QuestShortDescription166 { get { return Get("QuestShortDescription166"); } }
        public static string QuestShortDescription167 { get { return Get("QuestShortDescription167"); } }
        public static string QuestShortDescription169 { get { return Get("QuestShortDescription169"); } }
        /// <summary>
        /// The key is only a string literal, so the compiler does not check it. If this line read
        /// Get("QuestShortDescription170"), it would compile and silently return quest 170's text
        /// under the name of quest 17. When editing keys, compare the literal against the property
        /// name digit by digit.
        /// </summary>
        public static string QuestShortDescription17 { get { return Get("QuestShortDescription17"); } }
        public static string QuestShortDescription170 { get { return Get("QuestShortDescription170"); } }
        public static string QuestShortDescription171 { get { return Get("QuestShortDescription171"); } }
        public static string QuestShortDescription172 { get { return Get("QuestShortDescription172"); } }
        public static string QuestShortDescription173 { get { return Get("QuestShortDescription173"); } }
        public static string QuestShortDescription174 { get { return Get("QuestShortDescription174"); } }
        public static string QuestShortDescription175 { get { return Get("QuestShortDescription175"); } }
        public static string QuestShortDescription176 { get { return Get("QuestShortDescription176"); } }
        public static string QuestShortDescription177 { get { return Get("QuestShortDescription177"); } }
        public static string QuestShortDescription178 { get { return Get("QuestShortDescription178"); } }
        public static string QuestShortDescription179 { get { return Get("QuestShortDescription179"); } }
        /// <summary>
        /// Reading the property gives back a string. A caller that stores that string in a field or
        /// a label keeps the same text; only a new read of QuestShortDescription18 calls Get again.
        /// A stored copy therefore does not follow later changes in what Get returns for this key.
        /// </summary>
        public static string QuestShortDescription18 { get { return Get("QuestShortDescription18"); } }
        public static string QuestShortDescription180 { get { return Get("QuestShortDescription180"); } }
        public static string QuestShortDescription181 { get { return Get("QuestShortDescription181"); } }
        public static string QuestShortDescription182 { get { return Get("QuestShortDescription182"); } }
        public static string QuestShortDescription183 { get { return Get("QuestShortDescription183"); } }
        public static string QuestShortDescription185 { get { return Get("QuestShortDescription185"); } }
        public static string QuestShortDescription186 { get { return Get("QuestShortDescription186"); } }
        public static string QuestShortDescription188 { get { return Get("QuestShortDescription188"); } }
        public static string QuestShortDescription189 { get { return Get("QuestShortDescription189"); } }
        /// <summary>
        /// 19 follows 189 by the prefix rule. 187 is skipped, so 186 is followed directly by 188.
        /// </summary>
        public static string QuestShortDescription19 { get { return Get("QuestShortDescription19"); } }
        public static string QuestShortDescription190 { get { return Get("QuestShortDescription190"); } }
        public static string QuestShortDescription191 { get { return Get("QuestShortDescription191"); } }
        public static string QuestShortDescription192 { get { return Get("QuestShortDescription192"); } }
        public static string QuestShortDescription193 { get { return Get("QuestShortDescription193"); } }
        public static string QuestShortDescription194 { get { return Get("QuestShortDescription194"); } }
        /// <summary>
        /// After 194 the list jumps to 197, so 195 and 196 have no property here. Quest numbers
        /// used elsewhere should be checked against this list before a property is referenced.
        /// </summary>
        public static string QuestShortDescription197 { get { return Get("QuestShortDescription197"); } }
        public static string QuestShortDescription198 { get { return Get("QuestShortDescription198"); } }
        public static string QuestShortDescription199 { get { return Get("QuestShortDescription199"); } }
        /// <summary>
        /// The single-digit key "2" comes after "199" because '1' sorts before '2' at the first
        /// differing position. It also comes before "20" because it is a prefix of it. The low
        /// numbers are therefore scattered through the list rather than grouped at the top.
        /// </summary>
        public static string QuestShortDescription2 { get { return Get("QuestShortDescription2"); } }
        public static string QuestShortDescription20 { get { return Get("QuestShortDescription20"); } }
        public static string QuestShortDescription200 { get { return Get("QuestShortDescription200"); } }
        public static string QuestShortDescription201 { get { return Get("QuestShortDescription201"); } }
        public static string QuestShortDescription202 { get { return Get("QuestShortDescription202"); } }
        public static string QuestShortDescription203 { get { return Get("QuestShortDescription203"); } }
        public static string QuestShortDescription204 { get { return Get("QuestShortDescription204"); } }
        public static string QuestShortDescription206 { get { return Get("QuestShortDescription206"); } }
        public static string QuestShortDescription207 { get { return Get("QuestShortDescription207"); } }
        public static string QuestShortDescription209 { get { return Get("QuestShortDescription209"); } }
        public static string QuestShortDescription21 { get { return Get("QuestShortDescription21"); } }
        public static string QuestShortDescription210 { get { return Get("QuestShortDescription210"); } }
        public static string QuestShortDescription211 { get { return Get("QuestShortDescription211"); } }
        public static string QuestShortDescription212 { get { return Get("QuestShortDescription212"); } }
        public static string QuestShortDescription213 { get { return Get("QuestShortDescription213"); } }
        public static string QuestShortDescription214 { get { return Get("QuestShortDescription214"); } }
        public static string QuestShortDescription215 { get { return Get("QuestShortDescription215"); } }
        /// <summary>
        /// 22 comes after 215. The next entry is 221, so the five numbers 216 to 220 have no
        /// property. This is one of the wider gaps in the 200s.
        /// </summary>
        public static string QuestShortDescription22 { get { return Get("QuestShortDescription22"); } }
        public static string QuestShortDescription221 { get { return Get("QuestShortDescription221"); } }
        public static string QuestShortDescription222 { get { return Get("QuestShortDescription222"); } }
        public static string QuestShortDescription223 { get { return Get("QuestShortDescription223"); } }
        public static string QuestShortDescription224 { get { return Get("QuestShortDescription224"); } }
        public static string QuestShortDescription225 { get { return Get("QuestShortDescription225"); } }
        public static string QuestShortDescription226 { get { return Get("QuestShortDescription226"); } }
        public static string QuestShortDescription227 { get { return Get("QuestShortDescription227"); } }
        public static string QuestShortDescription228 { get { return Get("QuestShortDescription228"); } }
        public static string QuestShortDescription23 { get { return Get("QuestShortDescription23"); } }
        /// <summary>
        /// 229 and 230 are skipped, so 228 is followed by 23 and then 231. Note that "23" sorts
        /// between "228" and "231" under character order. A numeric sort would put it far earlier.
        /// </summary>
        public static string QuestShortDescription231 { get { return Get("QuestShortDescription231"); } }
        public static string QuestShortDescription232 { get { return Get("QuestShortDescription232"); } }
        public static string QuestShortDescription233 { get { return Get("QuestShortDescription233"); } }
        public static string QuestShortDescription234 { get { return Get("QuestShortDescription234"); } }
        public static string QuestShortDescription235 { get { return Get("QuestShortDescription235"); } }
        public static string QuestShortDescription236 { get { return Get("QuestShortDescription236"); } }
        public static string QuestShortDescription237 { get { return Get("QuestShortDescription237"); } }
        public static string QuestShortDescription238 { get { return Get("QuestShortDescription238"); } }
        public static string QuestShortDescription239 { get { return Get("QuestShortDescription239"); } }
        public static string QuestShortDescription24 { get { return Get("QuestShortDescription24"); } }
        public static string QuestShortDescription240 { get { return Get("QuestShortDescription240"); } }
        public static string QuestShortDescription241 { get { return Get("QuestShortDescription241"); } }
        public static string QuestShortDescription242 { get { return Get("QuestShortDescription242"); } }
        public static string QuestShortDescription243 { get { return Get("QuestShortDescription243"); } }
        public static string QuestShortDescription244 { get { return Get("QuestShortDescription244"); } }
        public static string QuestShortDescription245 { get { return Get("QuestShortDescription245"); } }
        public static string QuestShortDescription246 { get { return Get("QuestShortDescription246"); } }
        public static string QuestShortDescription247 { get { return Get("QuestShortDescription247"); } }
        public static string QuestShortDescription248 { get { return Get("QuestShortDescription248"); } }
        public static string QuestShortDescription249 { get { return Get("QuestShortDescription249"); } }
        public static string QuestShortDescription250 { get { return Get("QuestShortDescription250"); } }
        public static string QuestShortDescription251 { get { return Get("QuestShortDescription251"); } }
        public static string QuestShortDescription252 { get { return Get("QuestShortDescription252"); } }
        public static string QuestShortDescription253 { get { return Get("QuestShortDescription253"); } }
        public static string QuestShortDescription254 { get { return Get("QuestShortDescription254"); } }
        public static string QuestShortDescription255 { get { return Get("QuestShortDescription255"); } }
        public static string QuestShortDescription256 { get { return Get("QuestShortDescription256"); } }
        public static string QuestShortDescription257 { get { return Get("QuestShortDescription257"); } }
        public static string QuestShortDescription258 { get { return Get("QuestShortDescription258"); } }
        public static string QuestShortDescription259 { get { return Get("QuestShortDescription259"); } }
        /// <summary>
        /// There is no property for 25, so the two-digit run goes from 24 to 26. 26 comes after
        /// 259, since '5' sorts before '6' at the same position.
        /// </summary>
        public static string QuestShortDescription26 { get { return Get("QuestShortDescription26"); } }
        public static string QuestShortDescription260 { get { return Get("QuestShortDescription260"); } }
        public static string QuestShortDescription261 { get { return Get("QuestShortDescription261"); } }
        public static string QuestShortDescription262 { get { return Get("QuestShortDescription262"); } }
        public static string QuestShortDescription263 { get { return Get("QuestShortDescription263"); } }
        public static string QuestShortDescription264 { get { return Get("QuestShortDescription264"); } }
        public static string QuestShortDescription265 { get { return Get("QuestShortDescription265"); } }
        public static string QuestShortDescription266 { get { return Get("QuestShortDescription266"); } }
        public static string QuestShortDescription267 { get { return Get("QuestShortDescription267"); } }
        public static string QuestShortDescription268 { get { return Get("QuestShortDescription268"); } }
        public static string QuestShortDescription269 { get { return Get("QuestShortDescription269"); } }
        public static string QuestShortDescription270 { get { return Get("QuestShortDescription270"); } }
        public static string QuestShortDescription271 { get { return Get("QuestShortDescription271"); } }
        public static string QuestShortDescription272 { get { return Get("QuestShortDescription272"); } }
        public static string QuestShortDescription273 { get { return Get("QuestShortDescription273"); } }
        public static string QuestShortDescription274 { get { return Get("QuestShortDescription274"); } }
        public static string QuestShortDescription275 { get { return Get("QuestShortDescription275"); } }
        public static string QuestShortDescription276 { get { return Get("QuestShortDescription276"); } }
        public static string QuestShortDescription277 { get { return Get("QuestShortDescription277"); } }
        public static string QuestShortDescription278 { get { return Get("QuestShortDescription278"); } }
        public static string QuestShortDescription279 { get { return Get("QuestShortDescription279"); } }
        public static string QuestShortDescription280 { get { return Get("QuestShortDescription280"); } }
        public static string QuestShortDescription281 { get { return Get("QuestShortDescription281"); } }
        public static string QuestShortDescription282 { get { return Get("QuestShortDescription282"); } }
        public static string QuestShortDescription283 { get { return Get("QuestShortDescription283"); } }
        public static string QuestShortDescription284 { get { return Get("QuestShortDescription284"); } }
        public static string QuestShortDescription285 { get { return Get("QuestShortDescription285"); } }
        public static string QuestShortDescription286 { get { return Get("QuestShortDescription286"); } }
        public static string QuestShortDescription287 { get { return Get("QuestShortDescription287"); } }
        public static string QuestShortDescription288 { get { return Get("QuestShortDescription288"); } }
        public static string QuestShortDescription289 { get { return Get("QuestShortDescription289"); } }
        /// <summary>
        /// 27 and 28 have no property, so 26 is followed within the two-digit keys by 29. Under
        /// character order, 29 appears after 289 and before 290.
        /// </summary>
        public static string QuestShortDescription29 { get { return Get("QuestShortDescription29"); } }
        public static string QuestShortDescription290 { get { return Get("QuestShortDescription290"); } }
        public static string QuestShortDescription291 { get { return Get("QuestShortDescription291"); } }
        public static string QuestShortDescription292 { get { return Get("QuestShortDescription292"); } }
        public static string QuestShortDescription293 { get { return Get("QuestShortDescription293"); } }
        public static string QuestShortDescription294 { get { return Get("QuestShortDescription294"); } }
        public static string QuestShortDescription295 { get { return Get("QuestShortDescription295"); } }
        public static string QuestShortDescription296 { get { return Get("QuestShortDescription296"); } }
        public static string QuestShortDescription297 { get { return Get("QuestShortDescription297"); } }
        public static string QuestShortDescription298 { get { return Get("QuestShortDescription298"); } }
        public static string QuestShortDescription299 { get { return Get("QuestShortDescription299"); } }
        /// <summary>
        /// "3" follows "299" for the same reason that "2" follows "199". Every key still starts
        /// with the same fixed prefix, so only the digits take part in the ordering.
        /// </summary>
        public static string QuestShortDescription3 { get { return Get("QuestShortDescription3"); } }
        public static string QuestShortDescription30 { get { return Get("QuestShortDescription30"); } }
        public static string QuestShortDescription300 { get { return Get("QuestShortDescription300"); } }
        public static string QuestShortDescription301 { get { return Get("QuestShortDescription301"); } }
        public static string QuestShortDescription302 { get { return Get("QuestShortDescription302"); } }
        public static string QuestShortDescription303 { get { return Get("QuestShortDescription303"); } }
        public static string QuestShortDescription304 { get { return Get("QuestShortDescription304"); } }
        public static string QuestShortDescription305 { get { return Get("QuestShortDescription305"); } }
        public static string QuestShortDescription306 { get { return Get("QuestShortDescription306"); } }
        public static string QuestShortDescription307 { get { return Get("QuestShortDescription307"); } }
        public static string QuestShortDescription308 { get { return Get("QuestShortDescription308"); } }
        public static string QuestShortDescription309 { get { return Get("QuestShortDescription309"); } }
        public static string QuestShortDescription31 { get { return Get("QuestShortDescription31"); } }
        public static string QuestShortDescription310 { get { return Get("QuestShortDescription310"); } }
        /// <summary>
        /// 32 follows 310, and the next entry is 327. The sixteen numbers from 311 to 326 have no
        /// property, the widest gap in the 300s.
        /// </summary>
        public static string QuestShortDescription32 { get { return Get("QuestShortDescription32"); } }
        public static string QuestShortDescription327 { get { return Get("QuestShortDescription327"); } }
        public static string QuestShortDescription328 { get { return Get("QuestShortDescription328"); } }
        public static string QuestShortDescription329 { get { return Get("QuestShortDescription329"); } }
        public static string QuestShortDescription33 { get { return Get("QuestShortDescription33"); } }
        public static string QuestShortDescription34 { get { return Get("QuestShortDescription34"); } }
        public static string QuestShortDescription35 { get { return Get("QuestShortDescription35"); } }
        public static string QuestShortDescription36 { get { return Get("QuestShortDescription36"); } }
        /// <summary>
        /// 365 follows 36 by the prefix rule. Nothing from 330 to 364 has a property, so 329 is the
        /// last three-digit key before it. 367 is skipped next, so the run reads 365, 366, 368.
        /// </summary>
        public static string QuestShortDescription365 { get { return Get("QuestShortDescription365"); } }
        public static string QuestShortDescription366 { get { return Get("QuestShortDescription366"); } }
        public static string QuestShortDescription368 { get { return Get("QuestShortDescription368"); } }
        public static string QuestShortDescription369 { get { return Get("QuestShortDescription369"); } }
        public static string QuestShortDescription37 { get { return Get("QuestShortDescription37"); } }
        /// <summary>
        /// 370 and 373 are skipped, so this run reads 371, 372, 374, 375. Then 376 to 380 are
        /// skipped before 381.
        /// </summary>
        public static string QuestShortDescription371 { get { return Get("QuestShortDescription371"); } }
        public static string QuestShortDescription372 { get { return Get("QuestShortDescription372"); } }
        public static string QuestShortDescription374 { get { return Get("QuestShortDescription374"); } }
        public static string QuestShortDescription375 { get { return Get("QuestShortDescription375"); } }
        public static string QuestShortDescription38 { get { return Get("QuestShortDescription38"); } }
        public static string QuestShortDescription381 { get { return Get("QuestShortDescription381"); } }
        public static string QuestShortDescription382 { get { return Get("QuestShortDescription382"); } }
        public static string QuestShortDescription383 { get { return Get("QuestShortDescription383"); } }
        public static string QuestShortDescription384 { get { return Get("QuestShortDescription384"); } }
        public static string QuestShortDescription385 { get { return Get("QuestShortDescription385"); } }
        public static string QuestShortDescription386 { get { return Get("QuestShortDescription386"); } }
        public static string QuestShortDescription387 { get { return Get("QuestShortDescription387"); } }
        public static string QuestShortDescription388 { get { return Get("QuestShortDescription388"); } }
        public static string QuestShortDescription389 { get { return Get("QuestShortDescription389"); } }
        public static string QuestShortDescription39 { get { return Get("QuestShortDescription39"); } }
        public static string QuestShortDescription390 { get { return Get("QuestShortDescription390"); } }
        public static string QuestShortDescription391 { get { return Get("QuestShortDescription391"); } }
        public static string QuestShortDescription392 { get { return Get("QuestShortDescription392"); } }
        public static string QuestShortDescription393 { get { return Get("QuestShortDescription393"); } }
        public static string QuestShortDescription394 { get { return Get("QuestShortDescription394"); } }
        public static string QuestShortDescription395 { get { return Get("QuestShortDescription395"); } }
        public static string QuestShortDescription396 { get { return Get("QuestShortDescription396"); } }
        public static string QuestShortDescription397 { get { return Get("QuestShortDescription397"); } }
        public static string QuestShortDescription398 { get { return Get("QuestShortDescription398"); } }
        public static string QuestShortDescription399 { get { return Get("QuestShortDescription399"); } }
        /// <summary>
        /// "4" follows "399". After it, 400 to 409 form an unbroken run.
        /// </summary>
        public static string QuestShortDescription4 { get { return Get("QuestShortDescription4"); } }
        public static string QuestShortDescription400 { get { return Get("QuestShortDescription400"); } }
        public static string QuestShortDescription401 { get { return Get("QuestShortDescription401"); } }
        public static string QuestShortDescription402 { get { return Get("QuestShortDescription402"); } }
        public static string QuestShortDescription403 { get { return Get("QuestShortDescription403"); } }
        public static string QuestShortDescription404 { get { return Get("QuestShortDescription404"); } }
        public static string QuestShortDescription405 { get { return Get("QuestShortDescription405"); } }
        public static string QuestShortDescription406 { get { return Get("QuestShortDescription406"); } }
        public static string QuestShortDescription407 { get { return Get("QuestShortDescription407"); } }
        public static string QuestShortDescription408 { get { return Get("QuestShortDescription408"); } }
        public static string QuestShortDescription409 { get { return Get("QuestShortDescription409"); } }
        /// <summary>
        /// There is no property for 40, so 41 is the first two-digit key in the 400s. It sorts
        /// after 409 because '0' sorts before '1' at the same position.
        /// </summary>
        public static string QuestShortDescription41 { get { return Get("QuestShortDescription41"); } }
        public static string QuestShortDescription410 { get { return Get("QuestShortDescription410"); } }
        public static string QuestShortDescription411 { get { return Get("QuestShortDescription411"); } }
        public static string QuestShortDescription412 { get { return Get("QuestShortDescription412"); } }
        public static string QuestShortDescription413 { get { return Get("QuestShortDescription413"); } }
        public static string QuestShortDescription414 { get { return Get("QuestShortDescription414"); } }
        public static string QuestShortDescription415 { get { return Get("QuestShortDescription415"); } }
        public static string QuestShortDescription416 { get { return Get("QuestShortDescription416"); } }
        public static string QuestShortDescription417 { get { return Get("QuestShortDescription417"); } }
        public static string QuestShortDescription418 { get { return Get("QuestShortDescription418"); } }
        public static string QuestShortDescription419 { get { return Get("QuestShortDescription419"); } }
        public static string QuestShortDescription42 { get { return Get("QuestShortDescription42"); } }
        public static string QuestShortDescription420 { get { return Get("QuestShortDescription420"); } }
        public static string QuestShortDescription421 { get { return Get("QuestShortDescription421"); } }
        public static string QuestShortDescription422 { get { return Get("QuestShortDescription422"); } }
        public static string QuestShortDescription423 { get { return Get("QuestShortDescription423"); } }
        public static string QuestShortDescription424 { get { return Get("QuestShortDescription424"); } }
        public static string QuestShortDescription425 { get { return Get("QuestShortDescription425"); } }
        public static string QuestShortDescription426 { get { return Get("QuestShortDescription426"); } }
        public static string QuestShortDescription427 { get { return Get("QuestShortDescription427"); } }
        public static string QuestShortDescription428 { get { return Get("QuestShortDescription428"); } }
        public static string QuestShortDescription429 { get { return Get("QuestShortDescription429"); } }
        public static string QuestShortDescription43 { get { return Get("QuestShortDescription43"); } }
        public static string QuestShortDescription430 { get { return Get("QuestShortDescription430"); } }
        public static string QuestShortDescription431 { get { return Get("QuestShortDescription431"); } }
        public static string QuestShortDescription432 { get { return Get("QuestShortDescription432"); } }
        public static string QuestShortDescription433 { get { return Get("QuestShortDescription433"); } }
        public static string QuestShortDescription434 { get { return Get("QuestShortDescription434"); } }
        public static string QuestShortDescription435 { get { return Get("QuestShortDescription435"); } }
        public static string QuestShortDescription436 { get { return Get("QuestShortDescription436"); } }
        public static string QuestShortDescription437 { get { return Get("QuestShortDescription437"); } }
        public static string QuestShortDescription438 { get { return Get("QuestShortDescription438"); } }
        public static string QuestShortDescription439 { get { return Get("QuestShortDescription439"); } }
        public static string QuestShortDescription440 { get { return Get("QuestShortDescription440"); } }
        public static string QuestShortDescription441 { get { return Get("QuestShortDescription441"); } }
        public static string QuestShortDescription442 { get { return Get("QuestShortDescription442"); } }
        public static string QuestShortDescription443 { get { return Get("QuestShortDescription443"); } }
        public static string QuestShortDescription444 { get { return Get("QuestShortDescription444"); } }
        public static string QuestShortDescription445 { get { return Get("QuestShortDescription445"); } }
        public static string QuestShortDescription446 { get { return Get("QuestShortDescription446"); } }
        public static string QuestShortDescription447 { get { return Get("QuestShortDescription447"); } }
        public static string QuestShortDescription448 { get { return Get("QuestShortDescription448"); } }
        public static string QuestShortDescription449 { get { return Get("QuestShortDescription449"); } }
        /// <summary>
        /// There is no property for 44, so 45 follows 449. The run 440 to 449 still exists in full.
        /// </summary>
        public static string QuestShortDescription45 { get { return Get("QuestShortDescription45"); } }
        public static string QuestShortDescription450 { get { return Get("QuestShortDescription450"); } }
        public static string QuestShortDescription451 { get { return Get("QuestShortDescription451"); } }
        public static string QuestShortDescription452 { get { return Get("QuestShortDescription452"); } }
        public static string QuestShortDescription453 { get { return Get("QuestShortDescription453"); } }
        public static string QuestShortDescription454 { get { return Get("QuestShortDescription454"); } }
        public static string QuestShortDescription455 { get { return Get("QuestShortDescription455"); } }
        public static string QuestShortDescription456 { get { return Get("QuestShortDescription456"); } }
        public static string QuestShortDescription457 { get { return Get("QuestShortDescription457"); } }
        public static string QuestShortDescription458 { get { return Get("QuestShortDescription458"); } }
        public static string QuestShortDescription459 { get { return Get("QuestShortDescription459"); } }
        public static string QuestShortDescription46 { get { return Get("QuestShortDescription46"); } }
        public static string QuestShortDescription460 { get { return Get("QuestShortDescription460"); } }
        public static string QuestShortDescription461 { get { return Get("QuestShortDescription461"); } }
        public static string QuestShortDescription462 { get { return Get("QuestShortDescription462"); } }
        public static string QuestShortDescription463 { get { return Get("QuestShortDescription463"); } }
        public static string QuestShortDescription464 { get { return Get("QuestShortDescription464"); } }
        public static string QuestShortDescription465 { get { return Get("QuestShortDescription465"); } }
        public static string QuestShortDescription466 { get { return Get("QuestShortDescription466"); } }
        public static string QuestShortDescription467 { get { return Get("QuestShortDescription467"); } }
        public static string QuestShortDescription468 { get { return Get("QuestShortDescription468"); } }
        public static string QuestShortDescription469 { get { return Get("QuestShortDescription469"); } }
        /// <summary>
        /// From 45 onward, each two-digit key leads its own complete run of ten: 45 precedes 450 to
        /// 459, 46 precedes 460 to 469, and 47 precedes 470 to 479. No numbers are skipped in this
        /// stretch.
        /// </summary>
        public static string QuestShortDescription47 { get { return Get("QuestShortDescription47"); } }
        public static string QuestShortDescription470 { get { return Get("QuestShortDescription470"); } }
        public static string QuestShortDescription471 { get { return Get("QuestShortDescription471"); } }
        public static string QuestShortDescription472 { get { return Get("QuestShortDescription472"); } }
        public static string QuestShortDescription473 { get { return Get("QuestShortDescription473"); } }
        public static string QuestShortDescription474 { get { return Get("QuestShortDescription474"); } }
        public static string QuestShortDescription475 { get { return Get("QuestShortDescription475"); } }
        public static string QuestShortDescription476 { get { return Get("QuestShortDescription476"); } }
        public static string QuestShortDescription477 { get { return Get("QuestShortDescription477"); } }
        public static string QuestShortDescription478 { get { return Get("QuestShortDescription478"); } }
        public static string QuestShortDescription479 { get { return Get("QuestShortDescription479"); } }
        public static string QuestShortDescription48 { get { return Get("QuestShortDescription48"); } }
        public static string QuestShortDescription480 { get { return Get("QuestShortDescription480"); } }
        public static string QuestShortDescription481 { get { return Get("QuestShortDescription481"); } }
        public static string QuestShortDescription482 { get { return Get("QuestShortDescription482"); } }
        public static string QuestShortDescription483 { get { return Get("QuestShortDescription483"); } }
        public static string QuestShortDescription484 { get { return Get("QuestShortDescription484"); } }
        public static string QuestShortDescription485 { get { return Get("QuestShortDescription485"); } }
        public static string QuestShortDescription486 { get { return Get("QuestShortDescription486"); } }
        public static string QuestShortDescription487 { get { return Get("QuestShortDescription487"); } }
        public static string QuestShortDescription488 { get { return Get("QuestShortDescription488"); } }
        public static string QuestShortDescription489 { get { return Get("QuestShortDescription489"); } }
        /// <summary>
        /// 49 follows 489 by the same rule. It begins the last run, which goes only as far as 491.
        /// </summary>
        public static string QuestShortDescription49 { get { return Get("QuestShortDescription49"); } }
        public static string QuestShortDescription490 { get { return Get("QuestShortDescription490"); } }
        /// <summary>
        /// 491 is the highest number here. Reading a property for any larger number, such as
        /// QuestShortDescription492, does not compile. A new key needs its own line, with the
        /// literal matching the property name exactly.
        /// </summary>
        public static string QuestShortDescription491 { get { return Get("QuestShortDescription491"); } }
    }
}
