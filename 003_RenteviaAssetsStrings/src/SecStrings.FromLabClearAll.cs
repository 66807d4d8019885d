/*
 * Exposes a block of read-only static string properties on SecStrings, and each one fetches a
 * single piece of text on demand. Every getter works the same way. It passes a fixed literal
 * through KeyDerivation.c, then hands the result and the shared resourceCulture value to
 * ResourceManager.GetString, and returns what that call gives back. Both ResourceManager and
 * resourceCulture are read again on every access and nothing is cached. A change to
 * resourceCulture therefore affects the next read of any property here, and the properties can be
 * read in any order.
 */
namespace Rentevia.Assets.Strings
{
    public partial class SecStrings
    {
        /// <summary>
        /// Static and getter-only: callers read SecStrings.LAB_ClearAll without an instance and
        /// cannot assign it. The value changes only if GetString answers differently for the same
        /// key and culture.
        /// </summary>
        public static string LAB_ClearAll
        {
            get
            {
                // C# evaluates the receiver first and then the arguments from left to right. So
                // ResourceManager is read, KeyDerivation.c runs on the literal, resourceCulture is
                // read, and only then does GetString run. Nothing here catches an exception, so a
                // throw from any of these steps reaches the caller of the property.
                return ResourceManager.GetString(KeyDerivation.c("B61EDE97251A668EE889"), resourceCulture);
            }
        }

        public static string LAB_ClearAllCompletedActivities
        {
            get
            {
                // There is no caching, so two reads in a row run KeyDerivation.c and GetString
                // twice each. A caller in a tight loop can keep the returned string in a local
                // variable instead.
                return ResourceManager.GetString(KeyDerivation.c("BA0E9F8B6562AA34A26F93995B5A932D3644F3796A18F44171F1A572531BE47C"), resourceCulture);
            }
        }

        public static string LAB_ClearStoredLogs
        {
            get
            {
                // The literal is a compile-time constant, so the only inputs that can differ
                // between reads are what KeyDerivation.c returns for it and the current
                // resourceCulture.
                return ResourceManager.GetString(KeyDerivation.c("CCEE6B51EDD51BB680F9F2FD38AB00BD792E6C61825A69270DDEF613E00C820B"), resourceCulture);
            }
        }

        public static string LAB_ClickHereToOpenAnExistingKeyfile
        {
            get
            {
                // Adjacent string literals joined with + are folded by the compiler into one
                // constant. KeyDerivation.c receives the joined text, so where the source line is
                // wrapped has no effect at runtime as long as the characters stay the same.
                return ResourceManager.GetString(KeyDerivation.c("A094826383B3A47C1601DF8D3E11377A8E1F89F50A25F2BAE6111C127BF4ED8DA5E2F521C63" +
                        "C4AE48"), resourceCulture);
            }
        }

        public static string LAB_Close
        {
            get
            {
                // Whatever GetString returns is passed back unchanged, with no fallback text and
                // no null check. If the lookup yields null, so does this property, and callers
                // that concatenate or bind the value must handle that.
                return ResourceManager.GetString(KeyDerivation.c("86A73E32DA1CC852FA3120C3E12428"), resourceCulture);
            }
        }

        public static string LAB_CloseOpenFile
        {
            get
            {
                // This is the singular counterpart of LAB_CloseOpenFiles. The two pass different
                // literals, so each text is fetched separately and changing one does not change
                // the other.
                return ResourceManager.GetString(KeyDerivation.c("C70D921B8C2D340462F810547B25E848183D"), resourceCulture);
            }
        }

        public static string LAB_CloseOpenFiles
        {
            get
            {
                // This key literal differs from the one for LAB_CloseOpenFile, so the two
                // properties never share a lookup result.
                return ResourceManager.GetString(KeyDerivation.c("4FFBF1533C6FD21E069326E86D313726E2F1153771"), resourceCulture);
            }
        }

        public static string LAB_CloudProviderConnectionIssues
        {
            get
            {
                // The two literals are folded into one constant at compile time, so this still
                // makes exactly one KeyDerivation.c call per read.
                return ResourceManager.GetString(KeyDerivation.c("A78BCAE8E2ED820F4D0643FC9E66B55999F9324F72B8F6E0D8B72F0C52469D1AEF11EBB4267C" +
                        "6EDBFE884B08F5D74D97346319B99AF12637666FBA9E734FD559"), resourceCulture);
            }
        }

        public static string LAB_CloudStorageAtYourFingertips
        {
            get
            {
                // The wrapped literal is joined at compile time, so the wrap is only source layout
                // and is not part of the key.
                return ResourceManager.GetString(KeyDerivation.c("D19B5313CFE22C5327944996780024866A77E5B56D8DC3099E405ED93AF96C2B0AB2104D7578" +
                        "07AB"), resourceCulture);
            }
        }

        public static string LAB_CloudVersion
        {
            get
            {
                // resourceCulture is read at the moment of the call. Assigning a new culture
                // between two reads of this property can therefore return different text for the
                // same key.
                return ResourceManager.GetString(KeyDerivation.c("F29FC2C62E773A755F179F5038046E87FFD015B6356BDDAA98"), resourceCulture);
            }
        }

        public static string LAB_CodeColonX
        {
            get
            {
                // No string.Format or other substitution happens here, and the fetched text comes
                // back exactly as stored. Filling in any value is left to the caller.
                return ResourceManager.GetString(KeyDerivation.c("801EF186BC882FFB00525052D88D487C30A624064414"), resourceCulture);
            }
        }

        public static string LAB_CollectUsageData
        {
            get
            {
                // As with the other wrapped literals, the + joins constants during compilation, so
                // there is no runtime concatenation cost on each read.
                return ResourceManager.GetString(KeyDerivation.c("819A1BF9AD067591C16EDED9E2D7BBE0BC16A04DED1027B16313395122190B2AF308C409A3B2" +
                        "FBD7"), resourceCulture);
            }
        }

        public static string LAB_ColumnView
        {
            get
            {
                // The lookup is built the same way as every sibling: a constant literal,
                // KeyDerivation.c, the shared culture, then GetString.
                return ResourceManager.GetString(KeyDerivation.c("40B159826738886C8EF631F019890F2E8306"), resourceCulture);
            }
        }

        public static string LAB_CommercialUse
        {
            get
            {
                // Exactly one GetString call is made per read, and any exception it raises
                // surfaces directly from this getter.
                return ResourceManager.GetString(KeyDerivation.c("3729103ED414F5838AD55F9F3887C9ED96E7A24a7ecdce3d6e1151b"), resourceCulture);
            }
        }

        public static string LAB_Community
        {
            get
            {
                // This getter does no trimming, casing or other post-processing, so the displayed
                // text is exactly what the lookup produced.
                return ResourceManager.GetString(KeyDerivation.c("C184FC2277D16191E29313AF6CF4E9452C8A27"), resourceCulture);
            }
        }

        public static string LAB_Company_COLON
        {
            get
            {
                // This key differs from the one for LAB_Country_COLON, so the two colon-suffixed
                // labels are looked up independently.
                return ResourceManager.GetString(KeyDerivation.c("BDEBC1EA2673D709A8EB1FC50785425B3D5E2C"), resourceCulture);
            }
        }

        public static string LAB_CompanyAdministrator
        {
            get
            {
                // The two pieces are constant literals and are concatenated by the compiler, so
                // KeyDerivation.c sees one string that includes both parts in this order.
                return ResourceManager.GetString(KeyDerivation.c("490995BD0FB573A4A5FC9BAA5FA9A2B9QWERTY" +
                        "DB94F275DB9CC94DDD241228A0232D5463137ADBC893"), resourceCulture);
            }
        }

        public static string LAB_Completed
        {
            get
            {
                // This is a separate lookup from LAB_CompletedWithErrors. The two literals are
                // different, so editing one text leaves the other as it was.
                return ResourceManager.GetString(KeyDerivation.c("E17D3666783CF3AC92719DB337B8A5C73598A6"), resourceCulture);
            }
        }

        public static string LAB_CompletedWithErrors
        {
            get
            {
                // The result is not cached, so a change in resourceCulture is reflected here on
                // the next read.
                return ResourceManager.GetString(KeyDerivation.c("47DF3E2C3F77AE244D8B80E4FFC97EAEEC4BB90FF1A24B9D791592C54452FCF3"), resourceCulture);
            }
        }

        public static string LAB_CompletePurchase
        {
            get
            {
                // Reading this property has no side effect in this getter beyond the
                // KeyDerivation.c and GetString calls it makes.
                return ResourceManager.GetString(KeyDerivation.c("9DAF54BBD7FF0A54447E89B5AD7C30AA0CC8597573E6558554"), resourceCulture);
            }
        }

        public static string LAB_Confirm
        {
            get
            {
                // This uses a different literal from LAB_Confirmation, so the two confirmation
                // labels come from separate lookups.
                return ResourceManager.GetString(KeyDerivation.c("E36B364C388040F062918349E3AB9EAF61"), resourceCulture);
            }
        }

        public static string LAB_Confirmation
        {
            get
            {
                // This key is not shared with LAB_Confirm, so changing the culture affects the two
                // properties only through their own separate lookups.
                return ResourceManager.GetString(KeyDerivation.c("3E2341BE9978C10DCDE631971E17991C6D4E"), resourceCulture);
            }
        }

        public static string LAB_ConfirmFingerprintToContinue
        {
            get
            {
                // As with every getter here, the culture argument is the shared resourceCulture,
                // so this property cannot be asked for a different culture on its own.
                return ResourceManager.GetString(KeyDerivation.c("FD440165423DB1476A1C6BC409E705B944DE3C63AD112092F2E3DFC5432DA57F"), resourceCulture);
            }
        }

        public static string LAB_ConfirmPassword
        {
            get
            {
                // This literal differs from those of LAB_ConfirmPasswordToContinue and
                // LAB_ConfirmYourPassword, so the three password prompts are fetched separately.
                return ResourceManager.GetString(KeyDerivation.c("7DDFDD35C0664890F05F21CB2F"), resourceCulture);
            }
        }

        public static string LAB_ConfirmPasswordToContinue
        {
            get
            {
                // The lookup runs afresh on each read, so the returned string reflects the culture
                // current at that moment.
                return ResourceManager.GetString(KeyDerivation.c("E3CAFA8B4441465DAE174E9920DD2B9A65C8B1025F8F"), resourceCulture);
            }
        }

        public static string LAB_ConfirmPIN
        {
            get
            {
                // This is a separate key from LAB_ConfirmPINtoContinue, and one does not fall back
                // to the other when a lookup returns nothing.
                return ResourceManager.GetString(KeyDerivation.c("1746FC1C9CF6DDEB5FC40E36C0C4F18A6267"), resourceCulture);
            }
        }

        public static string LAB_ConfirmPINtoContinue
        {
            get
            {
                // The returned string goes straight to the caller with no fallback, so an empty or
                // missing result is visible to the caller as is.
                return ResourceManager.GetString(KeyDerivation.c("20222D12144576C436DE63ACE65DE57845676599410CDC8B"), resourceCulture);
            }
        }

        public static string LAB_ConfirmYourPassword
        {
            get
            {
                // The argument is a single constant literal, so the compiler emits it once and
                // each read passes the same string instance to KeyDerivation.c.
                return ResourceManager.GetString(KeyDerivation.c("E75B23882D89DC3EB8A10645C721D2CB5ECAE4CE5A1E158B30"), resourceCulture);
            }
        }

        public static string LAB_ConflictedEncryption
        {
            get
            {
                // This key differs from those of LAB_ConflictedFileVersion and
                // LAB_ConflictingVersions, so the three conflict labels are distinct lookups.
                return ResourceManager.GetString(KeyDerivation.c("CDE6638A7EFE0D04B71220293B69F06FBE16FD93F06A1B8DDF8E6CD7EE294E8F"), resourceCulture);
            }
        }

        public static string LAB_ConflictedFileVersion
        {
            get
            {
                // The getter has no branches, so whether a conflict label is shown or not is
                // decided entirely by the code that reads it.
                return ResourceManager.GetString(KeyDerivation.c("51C9CB6ECEDA2F01C99FF78B69D13EF4B8B8DE613CD3EEFD21F18B"), resourceCulture);
            }
        }

        public static string LAB_ConflictingVersions
        {
            get
            {
                // Each read makes one call to KeyDerivation.c followed by one call to GetString,
                // in that order.
                return ResourceManager.GetString(KeyDerivation.c("119D747898A54B09F6143202DF9CD1F11C4C4E7B13"), resourceCulture);
            }
        }

        public static string LAB_Congratulations
        {
            get
            {
                // A missing entry is not replaced with a default here; the caller gets GetString's
                // result unchanged.
                return ResourceManager.GetString(KeyDerivation.c("DBAB0F3EE4E6054042ADB294654A40868530A96E742CB74B"), resourceCulture);
            }
        }

        public static string LAB_ConnectionFailed
        {
            get
            {
                // This key differs from the one for LAB_ConnectionTimedOut, so the two connection
                // messages do not share a lookup.
                return ResourceManager.GetString(KeyDerivation.c("E80B5017098951FD000B5530359A227ffad554115A2C8E5B02C3EC"), resourceCulture);
            }
        }

        public static string LAB_ConnectionTimedOut
        {
            get
            {
                // The result depends only on this constant literal, KeyDerivation.c and the
                // current resourceCulture.
                return ResourceManager.GetString(KeyDerivation.c("673E5A147855A9A3A93545088FBC23011d703c27e9984d835D5D334016AA"), resourceCulture);
            }
        }

        public static string LAB_ConnectWithCredentials
        {
            get
            {
                // The two literals are folded into one constant before runtime, and the short
                // second piece is part of the key, not padding.
                return ResourceManager.GetString(KeyDerivation.c("518C89058E31D403B173CA14F65DC1B142B61407C225799446F711F4CFA3BD6ADFB077B5C70D" +
                        "20"), resourceCulture);
            }
        }

        public static string LAB_Contact
        {
            get
            {
                // This key differs from the one for LAB_ContactUs, so the two contact labels come
                // from separate lookups.
                return ResourceManager.GetString(KeyDerivation.c("FA52FE3A44235794847D1BA375AA93B67B74BB78E85E"), resourceCulture);
            }
        }

        public static string LAB_ContactUs
        {
            get
            {
                // There is no caching, so repeated reads repeat the full lookup.
                return ResourceManager.GetString(KeyDerivation.c("A6EBC02D3B1B9FC6225C687A8CFE1E7958EE99E8F2DA"), resourceCulture);
            }
        }

        public static string LAB_Continue
        {
            get
            {
                // This is separate from LAB_ContinueAnyway; the two do not share a key.
                return ResourceManager.GetString(KeyDerivation.c("5D241F6EA133B5C93F290992E1494B1b31f57762011b542D23784A10"), resourceCulture);
            }
        }

        public static string LAB_ContinueAnyway
        {
            get
            {
                // An exception from KeyDerivation.c or GetString is not caught, so reading this
                // property can throw.
                return ResourceManager.GetString(KeyDerivation.c("EB4f708F2BEB6AFE4E51a7c9a7a87c28fa5d48c17f4eb9a1c85ed3eba53b66c7d40a"), resourceCulture);
            }
        }

        public static string LAB_ConvertToLocalAccount
        {
            get
            {
                // Reading this property only returns text. It does not convert or change anything,
                // whatever the name suggests.
                return ResourceManager.GetString(KeyDerivation.c("D1338F41D394C141E24068CA54925A11919E76A1682CABC70B4FD31728CE8D85"), resourceCulture);
            }
        }

        public static string LAB_Copied_LOWCASE
        {
            get
            {
                // This uses its own key, distinct from those of LAB_Copy and LAB_Copy_LOWCASE, so
                // the casing variants are separate lookups rather than derived from one another.
                return ResourceManager.GetString(KeyDerivation.c("41A2761B72032931270F4940D1844B9F63B110"), resourceCulture);
            }
        }

        public static string LAB_Copy
        {
            get
            {
                // The lower-case form is not made from this value. LAB_Copy_LOWCASE makes its own
                // lookup with a different literal.
                return ResourceManager.GetString(KeyDerivation.c("D3B4BFBC3EA93D5F9D1354B6E4CEEEF72A"), resourceCulture);
            }
        }

        public static string LAB_Copy_LOWCASE
        {
            get
            {
                // No ToLower call happens here. Any lower-case form comes from the fetched text
                // itself, and the key differs from LAB_Copy's.
                return ResourceManager.GetString(KeyDerivation.c("332A3311616E44BD8E777C18"), resourceCulture);
            }
        }

        public static string LAB_CopyBetweenStoragesNotSupported
        {
            get
            {
                // This literal is split over two source lines and joined at compile time, so
                // KeyDerivation.c receives the full joined text as one string.
                return ResourceManager.GetString(KeyDerivation.c("6F42E2C1D808FC75912F4c1527B4fDE06136FA8c4da23246195d1ea8c575A603A839E0A5DC17DF" +
                        "9C"), resourceCulture);
            }
        }

        public static string LAB_CopyFromOtherProvider
        {
            get
            {
                // This key differs from the one for LAB_CopyToAnotherProvider, so the two
                // provider-copy labels are fetched independently.
                return ResourceManager.GetString(KeyDerivation.c("1DDF9D7BB196E7365ABFA4451771487DC3BD8B450F8E8885822B0BC6286F6AFE92"), resourceCulture);
            }
        }

        public static string LAB_Copying
        {
            get
            {
                // This property and LAB_CopyingFailed have different keys and separate lookups.
                return ResourceManager.GetString(KeyDerivation.c("3F20D27F257D15C96A"), resourceCulture);
            }
        }

        public static string LAB_CopyingFailed
        {
            get
            {
                // The string is returned without formatting, so the caller adds any detail shown
                // next to it.
                return ResourceManager.GetString(KeyDerivation.c("a94aDA95E4eFC1B7480342786138E52456B31941B9"), resourceCulture);
            }
        }

        public static string LAB_CopyItemXFromY
        {
            get
            {
                // No arguments are substituted here. Whatever is filled into the text is done
                // after the property returns.
                return ResourceManager.GetString(KeyDerivation.c("2f53071D46B0E7EA9C7Da2720A0853F940EC"), resourceCulture);
            }
        }

        public static string LAB_CopyToAnotherProvider
        {
            get
            {
                // The whole argument is one constant literal, and KeyDerivation.c receives it
                // exactly as written.
                return ResourceManager.GetString(KeyDerivation.c("9BE89717A9281D6B950AAD300ED5BD33E81exKgIRA11XHwtlvJzjdq43WPIpA3OQp2H224tFjHR7kFyh2JI5EKPmdh"), resourceCulture);
            }
        }

        public static string LAB_CopyToClipboard
        {
            get
            {
                // The getter only fetches text. Any clipboard action belongs to the code that uses
                // the label.
                return ResourceManager.GetString(KeyDerivation.c("9DDC740A3E1257D7ABB0BF2FC65D38F3191A7A3C02A2650C0A6C63"), resourceCulture);
            }
        }

        public static string LAB_CopyToX
        {
            get
            {
                // The text is returned unformatted, so the caller fills in any target name.
                return ResourceManager.GetString(KeyDerivation.c("15B122A48cDD683Be9905E66d9C42BC174eA"), resourceCulture);
            }
        }

        public static string LAB_CopyWithinProvider
        {
            get
            {
                // This key differs from the one for LAB_CopyFromOtherProvider and from the one for
                // LAB_CopyToAnotherProvider.
                return ResourceManager.GetString(KeyDerivation.c("63C90D754201259d3D81E94E11E7920Cf8490cb950e9"), resourceCulture);
            }
        }

        public static string LAB_CopyXItems
        {
            get
            {
                // As with the other names ending in X, this getter does no substitution and
                // returns the text as fetched.
                return ResourceManager.GetString(KeyDerivation.c("1DB6Ed90244D4cB579r3Ffodb82Ebbchr25tYfFf6F4asd67"), resourceCulture);
            }
        }

        public static string LAB_CorruptedFile
        {
            get
            {
                // Each read performs a fresh lookup with the current resourceCulture.
                return ResourceManager.GetString(KeyDerivation.c("E2D9793A06B6159610B102D777CD3EA04238146A3FD11A54BE015A"), resourceCulture);
            }
        }

        public static string LAB_CouldNotImportFile
        {
            get
            {
                // This key is separate from the keys of the other "could not" messages that
                // follow, so each message is fetched on its own.
                return ResourceManager.GetString(KeyDerivation.c("A1AE123C140941156B1C8587D3440FF2C350292c7f1c29"), resourceCulture);
            }
        }

        public static string LAB_CouldNotReadX
        {
            get
            {
                // The returned text is unformatted, so inserting a file or item name is the
                // caller's job.
                return ResourceManager.GetString(KeyDerivation.c("6eF0cfbE82B6A4dbDbccF2FebE6DA0fdC6FC8a133D2695F60"), resourceCulture);
            }
        }

        public static string LAB_CouldNotSendLog
        {
            get
            {
                // The lookup does not catch failures, so an error in KeyDerivation.c or GetString
                // propagates to whoever reads this property.
                return ResourceManager.GetString(KeyDerivation.c("a6LP593D949375B865xAf21B6262B7CCB76A8193B8"), resourceCulture);
            }
        }

        public static string LAB_CouldNotUpdateTheChangesToTheFilesX
        {
            get
            {
                // This key differs from the one for LAB_CouldNotUpdateX, so the two update-failure
                // messages are independent.
                return ResourceManager.GetString(KeyDerivation.c("910D23a11E64208D30E68581055Ce55DB9F3a6018820Aad79c6d2803eefF"), resourceCulture);
            }
        }

        public static string LAB_CouldNotUpdateX
        {
            get
            {
                // The getter makes one GetString call with the shared culture and returns the
                // result unchanged.
                return ResourceManager.GetString(KeyDerivation.c("5F6B1B28560F865e206F39394d347E75C624"), resourceCulture);
            }
        }

        public static string LAB_Country
        {
            get
            {
                // This key differs from the keys of LAB_Country_COLON and LAB_CountryNotAvailable,
                // so the three country labels are separate lookups.
                return ResourceManager.GetString(KeyDerivation.c("2000F5928297006BA6C60350A7"), resourceCulture);
            }
        }

        public static string LAB_Country_COLON
        {
            get
            {
                // The colon variant is not built by appending to LAB_Country. It has its own
                // literal and its own lookup.
                return ResourceManager.GetString(KeyDerivation.c("C42FD1CCE005678218D88628525284960E9A0B"), resourceCulture);
            }
        }

        public static string LAB_CountryNotAvailable
        {
            get
            {
                // This key is distinct from the one for LAB_Country_COLON even though the two
                // literals begin alike, so the lookups are separate.
                return ResourceManager.GetString(KeyDerivation.c("C42FD1CCE005678218D88628525284963260B38D3A27168AD024B6910E1A0B085C6E"), resourceCulture);
            }
        }

        public static string LAB_Cplusplus
        {
            get
            {
                // The getter returns the fetched text unchanged and adds no language-specific
                // handling.
                return ResourceManager.GetString(KeyDerivation.c("a8A3cf6DefA847e874fc6A3D1C0dFA3E3a5Bcc58085674d6361b96b84Ca31Fc86E992dD53"), resourceCulture);
            }
        }

        public static string LAB_Create
        {
            get
            {
                // This key differs from those of LAB_CreateAccount and LAB_CreateNewAccount, so
                // each create label is fetched separately.
                return ResourceManager.GetString(KeyDerivation.c("4A76d4c0aBc6B7Fb96"), resourceCulture);
            }
        }

        public static string LAB_CreateAccount
        {
            get
            {
                // This uses a different literal from LAB_CreateNewAccount, so neither label stands
                // in for the other when a lookup comes back empty.
                return ResourceManager.GetString(KeyDerivation.c("860bCD46Fe68fe75602C41414789355B91E0a0c26CE9aEc2Bc903D"), resourceCulture);
            }
        }

        public static string LAB_CreateAndSendSecureLinksOfFiles
        {
            get
            {
                // The argument is a single constant literal that is passed to KeyDerivation.c on
                // every read.
                return ResourceManager.GetString(KeyDerivation.c("33381A247940F093605736424c5b24b7A7Ed0c6Ce8d47270Af0FbDFBd1c7BA51799aF93A22FEcD1"), resourceCulture);
            }
        }

        public static string LAB_CreateANewGroup
        {
            get
            {
                // This key differs from the one for LAB_CreateGroup, so the two group-creation
                // labels are independent.
                return ResourceManager.GetString(KeyDerivation.c("47545D536d568Eae109c9808ec1Dbf"), resourceCulture);
            }
        }

        public static string LAB_Created
        {
            get
            {
                // This key is distinct from the one for LAB_Created_PIPE_X, so that variant is not
                // derived from this value.
                return ResourceManager.GetString(KeyDerivation.c("717191AcajIsh72E1ea6462c16fa4f87F19c2bfF0a2C89fB47f4d"), resourceCulture);
            }
        }

        public static string LAB_Created_PIPE_X
        {
            get
            {
                // Every character inside the quotes, including the pipe and the space, is part of
                // the constant passed to KeyDerivation.c.
                return ResourceManager.GetString(KeyDerivation.c("9E5441DA862D76602123190b6d06768145aF618e2728e8737d7Fbc7e| S"), resourceCulture);
            }
        }

        public static string LAB_CreateEncryptedFile
        {
            get
            {
                // This literal differs from the keys of LAB_CreateEncryptedFolder and
                // LAB_CreateEncryptedTextFile, so each is looked up on its own.
                return ResourceManager.GetString(KeyDerivation.c("a86bDfe2cAeae98cF5C687B4e3Bc398c4FE286FF793c0622D4e3F1c0F32fe0223e25fAFe48f"), resourceCulture);
            }
        }

        public static string LAB_CreateEncryptedFolder
        {
            get
            {
                // The getter performs the lookup only and does not create any folder.
                return ResourceManager.GetString(KeyDerivation.c("7F5e3a79ccF557D94B740e1FCA682FF38FaF004B2b18b2c0015F402cB363e877571fC27c56aa891a"), resourceCulture);
            }
        }

        public static string LAB_CreateEncryptedTextFile
        {
            get
            {
                // Each read re-runs KeyDerivation.c on this literal and then GetString with the
                // current culture.
                return ResourceManager.GetString(KeyDerivation.c("b789Aee2BEB573C2ea257b51A8C4b01B25c0e55"), resourceCulture);
            }
        }

        public static string LAB_CreateFileX
        {
            get
            {
                // The text is returned unformatted, and the caller supplies any file name shown in
                // it.
                return ResourceManager.GetString(KeyDerivation.c("534aB506547FeE4927b9C403800Be1D8edbB16"), resourceCulture);
            }
        }

        public static string LAB_CreateFolderX
        {
            get
            {
                // No formatting happens here, and the folder name is up to the caller.
                return ResourceManager.GetString(KeyDerivation.c("a9e20571e87fD5830f901ff99a725189Aa18"), resourceCulture);
            }
        }

        public static string LAB_CreateGroup
        {
            get
            {
                // This key is not shared with LAB_CreateANewGroup, so a change to one text does
                // not affect the other.
                return ResourceManager.GetString(KeyDerivation.c("FC3B1C496A21f8428b7D43C2e1Ec16"), resourceCulture);
            }
        }

        public static string LAB_CreateKeyFile
        {
            get
            {
                // The getter returns the fetched string as is and does not act on any key file.
                return ResourceManager.GetString(KeyDerivation.c("B007519ca69cbF397c328ba50ceC3353F4"), resourceCulture);
            }
        }

        public static string LAB_CreateNewAccount
        {
            get
            {
                // This key differs from the one for LAB_CreateAccount, so each is fetched
                // separately.
                return ResourceManager.GetString(KeyDerivation.c("03F1321A4EBFCfb1C35B5D4A0FF04b4615B9F09d014245f174F"), resourceCulture);
            }
        }

        public static string LAB_CreateNewFolder
        {
            get
            {
                // The lookup is uncached, so it picks up a resourceCulture change on the next
                // read.
                return ResourceManager.GetString(KeyDerivation.c("A6b891200196B585C05696Eec41164B6d4760c721126c0770983B5"), resourceCulture);
            }
        }

        public static string LAB_CreatePassword
        {
            get
            {
                // This key is separate from those of the confirm-password and current-password
                // labels.
                return ResourceManager.GetString(KeyDerivation.c("b339ecb225e8473ff89332b4B900fd708238B3fACc3903b6"), resourceCulture);
            }
        }

        public static string LAB_CreateTag
        {
            get
            {
                // The getter makes one lookup and returns its result with no fallback text.
                return ResourceManager.GetString(KeyDerivation.c("5881B37e59050F4264ee20AEa7FD6D0fFa1188"), resourceCulture);
            }
        }

        public static string LAB_CreateUnencryptedFolder
        {
            get
            {
                // This key differs from the one for LAB_CreateEncryptedFolder, so the two
                // folder-creation labels are independent.
                return ResourceManager.GetString(KeyDerivation.c("8112F48eeB4530742BfC431Dc75dFB54d30c58d45F487cf9a3ed36BA"), resourceCulture);
            }
        }

        public static string LAB_CreateWhisplyLink
        {
            get
            {
                // The getter's argument is passed to KeyDerivation.c as written, and the result is
                // used as the lookup key.
                return ResourceManager.GetString(KeyDerivation.c("611B7C26F7D769B7D7loEEaed4bDFDA2783F1002A52043C482BA"), resourceCulture);
            }
        }

        public static string LAB_CreateYourBcAccount
        {
            get
            {
                // Each read runs KeyDerivation.c and then GetString, and any exception from either
                // reaches the caller.
                return ResourceManager.GetString(KeyDerivation.c("21C712231e7E13ChIOGe8418F0ff9e176aCF206Ae45bc55a3575E1689a7D28C57893C24062aD1F"), resourceCulture);
            }
        }

        public static string LAB_CreatingDirectoryFailed
        {
            get
            {
                // This message is returned unformatted, so the caller supplies any path or detail.
                return ResourceManager.GetString(KeyDerivation.c("7816B6E4CA2E909E9883781851C7ADD470E6"), resourceCulture);
            }
        }

        public static string LAB_Cross
        {
            get
            {
                // The getter returns whatever GetString produces for this key, and nothing is done
                // to it afterwards.
                return ResourceManager.GetString(KeyDerivation.c("618EF810D94EE6BBEE179E6769B24007"), resourceCulture);
            }
        }

        public static string LAB_Csharp
        {
            get
            {
                // This key differs from the one for LAB_Cplusplus and the one for LAB_Css_CAPS, so
                // each is a separate lookup.
                return ResourceManager.GetString(KeyDerivation.c("0EC30CC9CE5C777F417A52E37DBBF35A2DFF"), resourceCulture);
            }
        }

        public static string LAB_Css_CAPS
        {
            get
            {
                // The upper-case form is not produced by ToUpper here. It comes from the fetched
                // text under its own key.
                return ResourceManager.GetString(KeyDerivation.c("4E8F1A13230EFD772D07C84CC30CFA"), resourceCulture);
            }
        }

        public static string LAB_Cudadrive
        {
            get
            {
                // The getter does the same fixed-key lookup as its siblings and returns the result
                // unchanged.
                return ResourceManager.GetString(KeyDerivation.c("0E830030E099E129F5434C"), resourceCulture);
            }
        }

        public static string LAB_Current_COLON
        {
            get
            {
                // This key differs from the one for LAB_CurrentSize_COLON even though both
                // literals begin alike, so the lookups are separate.
                return ResourceManager.GetString(KeyDerivation.c("EE6B2B71238E1FFDD9806DE9D2EC0E4906CED0"), resourceCulture);
            }
        }

        public static string LAB_CurrentPassword
        {
            get
            {
                // This key is distinct from those of the create-password and confirm-password
                // labels.
                return ResourceManager.GetString(KeyDerivation.c("0F3C7E58FFE83BF760712F1547793ECE0F3176775BEB82842949"), resourceCulture);
            }
        }

        public static string LAB_CurrentSize_COLON
        {
            get
            {
                // The size itself is not read here. The caller places any value next to the
                // returned label.
                return ResourceManager.GetString(KeyDerivation.c("EE6B2B7128FB32FBEDA75E294E50217C8C8179D5AB7A7E9922FE817106"), resourceCulture);
            }
        }

        public static string LAB_CustomKeys
        {
            get
            {
                // The getter returns only label text and does not touch any keys it may describe.
                return ResourceManager.GetString(KeyDerivation.c("5F622F07D8B71563265CEF3123B97B0C66C0446C"), resourceCulture);
            }
        }

        public static string LAB_CustomLocation
        {
            get
            {
                // This key differs from the one for LAB_CustomLocations_LOWCASE, so the plural
                // lower-case form is fetched separately.
                return ResourceManager.GetString(KeyDerivation.c("409A65275384A6854A27742DB06647"), resourceCulture);
            }
        }

        public static string LAB_CustomLocations_LOWCASE
        {
            get
            {
                // No ToLower call is made. The text is what GetString returns for this key.
                return ResourceManager.GetString(KeyDerivation.c("BA20191DB9BE238B13C246A89A57060E398A000554019C9807"), resourceCulture);
            }
        }

        public static string LAB_Cut
        {
            get
            {
                // One lookup per read, with no caching and no fallback.
                return ResourceManager.GetString(KeyDerivation.c("FA1C710C209C0C00C1F3"), resourceCulture);
            }
        }

        public static string LAB_Database
        {
            get
            {
                // Reading this property performs only the string lookup, with no other side effect
                // in the getter.
                return ResourceManager.GetString(KeyDerivation.c("6412142ADDC3FC6930CF0C9CC9"), resourceCulture);
            }
        }

        public static string LAB_Date
        {
            get
            {
                // This key differs from those of LAB_Date_WithoutSpecialCharacter and
                // LAB_Date07262016, so the three date labels are independent lookups.
                return ResourceManager.GetString(KeyDerivation.c("e65IoPJC4wdvvf59WUOb56EX"), resourceCulture);
            }
        }

        public static string LAB_Date_WithoutSpecialCharacter
        {
            get
            {
                // This key is separate from LAB_Date's, so this variant is not made by stripping
                // characters from that text at runtime.
                return ResourceManager.GetString(KeyDerivation.c("397b5c8f09def621c76937a5657b5ab4"), resourceCulture);
            }
        }

        public static string LAB_Date07262016
        {
            get
            {
                // The string is fetched as stored. No date is computed or formatted here.
                return ResourceManager.GetString(KeyDerivation.c("ba0a63c9649b1b35cbecae57e2ab8f7b523a39a5"), resourceCulture);
            }
        }

        public static string LAB_Day_LOWCASE
        {
            get
            {
                // This key differs from the one for LAB_Days_LOWCASE, so singular and plural come
                // from separate lookups. Choosing between them by count is left to the caller.
                return ResourceManager.GetString(KeyDerivation.c("31B389EFF2C77E5B0E1E"), resourceCulture);
            }
        }

        public static string LAB_Days_LOWCASE
        {
            get
            {
                // The plural form has its own literal and does not reuse LAB_Day_LOWCASE's result.
                return ResourceManager.GetString(KeyDerivation.c("31B389EFF2C75C58E70562E9"), resourceCulture);
            }
        }

        public static string LAB_DebugLog
        {
            get
            {
                // This key differs from the one for LAB_DebugLogFromIosDevice and the one for
                // LAB_DisableDebugLog.
                return ResourceManager.GetString(KeyDerivation.c("81EBF41258E60BD2DAC625660A"), resourceCulture);
            }
        }

        public static string LAB_DebugLogFromIosDevice
        {
            get
            {
                // The getter returns label text only and does not collect or send any log.
                return ResourceManager.GetString(KeyDerivation.c("C086256B7BB36889D9A57DE75916B13648365A99EBB062A2379ED13D41D617DF"), resourceCulture);
            }
        }

        public static string LAB_December
        {
            get
            {
                // This is an ordinary fixed-key lookup with the shared culture, returned
                // unchanged.
                return ResourceManager.GetString(KeyDerivation.c("1BAC546F51E4443086AD"), resourceCulture);
            }
        }

        public static string LAB_Decline
        {
            get
            {
                // One lookup per read, and any exception passes through unhandled.
                return ResourceManager.GetString(KeyDerivation.c("2758D229B2630A4988DA2A0F"), resourceCulture);
            }
        }

        public static string LAB_Decrypt
        {
            get
            {
                // This key differs from the one for LAB_DecryptAll, so the two decrypt labels are
                // fetched independently.
                return ResourceManager.GetString(KeyDerivation.c("282C713340E36781"), resourceCulture);
            }
        }

        public static string LAB_DecryptAll
        {
            get
            {
                // This literal is not shared with LAB_Decrypt, so this label is not built from
                // that value.
                return ResourceManager.GetString(KeyDerivation.c("282C713340E36758F81F18AB4ECC85CE"), resourceCulture);
            }
        }

        public static string LAB_Decrypted_LOWCASE
        {
            get
            {
                // No ToLower call is made, so the casing comes from the fetched text.
                return ResourceManager.GetString(KeyDerivation.c("B02FC4229F904111E4C89D83B6CD86"), resourceCulture);
            }
        }

        public static string LAB_DecryptFileOrFolder
        {
            get
            {
                // The getter only supplies the label and performs no decryption.
                return ResourceManager.GetString(KeyDerivation.c("EB80BD4038AEAD32108FEA1165B16174C417"), resourceCulture);
            }
        }

        public static string LAB_Decrypting
        {
            get
            {
                // The lookup is uncached, so it reflects the current resourceCulture on each read.
                return ResourceManager.GetString(KeyDerivation.c("C98174F0203A51413F492D"), resourceCulture);
            }
        }

        public static string LAB_DecryptionFailed
        {
            get
            {
                // This key differs from the one for LAB_DecryptionSuccessful, so the failure and
                // success messages are separate lookups.
                return ResourceManager.GetString(KeyDerivation.c("B357E609B05D0F5E727B8AF38A008C"), resourceCulture);
            }
        }

        public static string LAB_DecryptionSuccessful
        {
            get
            {
                // This key is distinct from LAB_DecryptionFailed's, so a missing entry for one
                // does not affect the other.
                return ResourceManager.GetString(KeyDerivation.c("B357E609B05D0F5E46448AF38A008C"), resourceCulture);
            }
        }

        public static string LAB_DecryptWithBC
        {
            get
            {
                // The getter does a fixed-key lookup and returns the text unchanged.
                return ResourceManager.GetString(KeyDerivation.c("F49C2DA1512F71D9A6953C2EDB9206980B"), resourceCulture);
            }
        }

        public static string LAB_Default_LOWCASE
        {
            get
            {
                // No lower-casing happens in the getter. The text is whatever this key yields.
                return ResourceManager.GetString(KeyDerivation.c("0DC192ABFE444773DC2E"), resourceCulture);
            }
        }

        public static string LAB_DelayedWriteFailed
        {
            get
            {
                // The message is returned unformatted, and the caller adds any detail.
                return ResourceManager.GetString(KeyDerivation.c("31F39C597FF6AFCF57242465CA834E"), resourceCulture);
            }
        }

        public static string LAB_Delete
        {
            get
            {
                // This key differs from the keys of the other delete labels below, so each is
                // fetched separately.
                return ResourceManager.GetString(KeyDerivation.c("17CB2CB818140F"), resourceCulture);
            }
        }

        public static string LAB_DeleteAllDecryptedCacheFiles
        {
            get
            {
                // This key differs from the one for LAB_DeleteAllEncryptedCacheFiles, so the two
                // cache labels are independent.
                return ResourceManager.GetString(KeyDerivation.c("2A49681E7414A7C56DA250BE9910FD45CBBC46A8B9B49937A2F5B9"), resourceCulture);
            }
        }

        public static string LAB_DeleteAllEncryptedCacheFiles
        {
            get
            {
                // The getter deletes nothing. It only returns the label text.
                return ResourceManager.GetString(KeyDerivation.c("2A49681E7414A7C56DA27BEE8C1FDC4DDFAB47A9A0A79120BCC9"), resourceCulture);
            }
        }

        public static string LAB_Deleted_LOWCASE
        {
            get
            {
                // Each read runs a fresh lookup with the shared culture.
                return ResourceManager.GetString(KeyDerivation.c("2AC3F844EC48"), resourceCulture);
            }
        }

        public static string LAB_DeletedXPictures
        {
            get
            {
                // No count is inserted here, so the caller supplies any number shown with this
                // text.
                return ResourceManager.GetString(KeyDerivation.c("F34E35F0E672AFE20283"), resourceCulture);
            }
        }

        public static string LAB_DeleteGroup
        {
            get
            {
                // This key is separate from LAB_Delete's, so the group variant is not derived from
                // that text.
                return ResourceManager.GetString(KeyDerivation.c("17CB2CB818097F69C3539216DA"), resourceCulture);
            }
        }

        public static string LAB_DeleteItemX
        {
            get
            {
                // The text is unformatted, and the item name is filled in by the caller, if at
                // all.
                return ResourceManager.GetString(KeyDerivation.c("17CB2CB81826E3C218D61D2F"), resourceCulture);
            }
        }

        public static string LAB_DeleteObjects
        {
            get
            {
                // This is a fixed-key lookup returned as is, with no fallback.
                return ResourceManager.GetString(KeyDerivation.c("17CB2CB81801"), resourceCulture);
            }
        }

        public static string LAB_Deleting
        {
            get
            {
                // One KeyDerivation.c call and one GetString call per read.
                return ResourceManager.GetString(KeyDerivation.c("1776FB0440FD"), resourceCulture);
            }
        }

        public static string LAB_DeletionFailed
        {
            get
            {
                // Exceptions from the lookup are not caught and surface to the caller.
                return ResourceManager.GetString(KeyDerivation.c("17073813AE3B37C8E8156E"), resourceCulture);
            }
        }

        public static string LAB_Desktop
        {
            get
            {
                // Only label text is returned here. The getter resolves no path.
                return ResourceManager.GetString(KeyDerivation.c("BB3A788C91"), resourceCulture);
            }
        }

        public static string LAB_Details
        {
            get
            {
                // This key differs from the one for LAB_Details_LOWCASE, so the two casings are
                // independent lookups.
                return ResourceManager.GetString(KeyDerivation.c("A821F76AE9FF57DE63B7"), resourceCulture);
            }
        }

        public static string LAB_Details_LOWCASE
        {
            get
            {
                // No ToLower call is made, so this text comes from its own key and not from
                // LAB_Details.
                return ResourceManager.GetString(KeyDerivation.c("A821F76AE9FF5288F6D899"), resourceCulture);
            }
        }

        public static string LAB_DeterminateProgress
        {
            get
            {
                // The getter returns text and tracks no progress itself.
                return ResourceManager.GetString(KeyDerivation.c("7D7EE625F6BF3326B278B4F9F1D7CD18D66D1E0E"), resourceCulture);
            }
        }

        public static string LAB_DeviceSecurityRequired
        {
            get
            {
                // This key differs from the one for LAB_DeviceStorageNotAvailable, so the two
                // device messages are fetched separately.
                return ResourceManager.GetString(KeyDerivation.c("B43C15ECC94A3A49F7B2287D5C946B0719987E32351CE020"), resourceCulture);
            }
        }

        public static string LAB_DeviceStorageNotAvailable
        {
            get
            {
                // The lookup is uncached and reads resourceCulture at call time.
                return ResourceManager.GetString(KeyDerivation.c("B43C15ECC94A3A49F7B2287D5C946B0714950319415862CEB0F2"), resourceCulture);
            }
        }

        public static string LAB_Disable
        {
            get
            {
                // This key differs from the one for LAB_Disabled and from those of the other
                // Disable labels below.
                return ResourceManager.GetString(KeyDerivation.c("B848C577B2B80213"), resourceCulture);
            }
        }

        public static string LAB_Disabled
        {
            get
            {
                // This key is not shared with LAB_Disable, so this label is not made by adding a
                // suffix at runtime.
                return ResourceManager.GetString(KeyDerivation.c("79A55315004E957CBE14"), resourceCulture);
            }
        }

        public static string LAB_DisableDebugLog
        {
            get
            {
                // The getter changes no logging setting. It only returns label text.
                return ResourceManager.GetString(KeyDerivation.c("B848C577B2B80268342935E92099DF"), resourceCulture);
            }
        }

        public static string LAB_DisableFilenameEncryption
        {
            get
            {
                // Each read repeats the lookup, with no caching.
                return ResourceManager.GetString(KeyDerivation.c("B848C577B2B80223771432F3168ED03D1421"), resourceCulture);
            }
        }

        public static string LAB_DisableLocation
        {
            get
            {
                // The literal differs from the one for LAB_DisableLogging, so the two labels fetch
                // separately.
                return ResourceManager.GetString(KeyDerivation.c("B848C577B2B80369C505"), resourceCulture);
            }
        }

        public static string LAB_DisableLogging
        {
            get
            {
                // This key is distinct from LAB_DisableLocation's, so each label keeps its own
                // text.
                return ResourceManager.GetString(KeyDerivation.c("B848C577B2B80269C505"), resourceCulture);
            }
        }

        public static string LAB_DisablePasswordProtection
        {
            get
            {
                // This is a fixed-key lookup with the shared culture, returned unchanged.
                return ResourceManager.GetString(KeyDerivation.c("B848C577B2B8022BA9272BEC84BCD4AA0F"), resourceCulture);
            }
        }

        public static string LAB_DisableRecycleBin
        {
            get
            {
                // The getter returns text only and does not alter any recycle-bin setting.
                return ResourceManager.GetString(KeyDerivation.c("B848C577B2B80369E17E09E3A7"), resourceCulture);
            }
        }

        public static string LAB_DisableVirusbarriersRealtimeScanning
        {
            get
            {
                // The argument is one constant literal, passed to KeyDerivation.c exactly as
                // written.
                return ResourceManager.GetString(KeyDerivation.c("B848C577B2B8022392C572D84EAC170AF744F7B580EB001B2A"), resourceCulture);
            }
        }

        public static string LAB_Discard
        {
            get
            {
                // This key differs from the one for LAB_DiscardPhotos, so the two discard labels
                // are independent.
                return ResourceManager.GetString(KeyDerivation.c("6A2117D22B49AC9CD3FD10"), resourceCulture);
            }
        }

        public static string LAB_DiscardPhotos
        {
            get
            {
                // The getter discards nothing. It returns the label on each read.
                return ResourceManager.GetString(KeyDerivation.c("6A2117D22B49AC9C73E625EC9D"), resourceCulture);
            }
        }

        public static string LAB_Domain
        {
            get
            {
                // One lookup per read, with no null check.
                return ResourceManager.GetString(KeyDerivation.c("C76921B193980C4F5A6603"), resourceCulture);
            }
        }

        public static string LAB_DoNotEncrypt
        {
            get
            {
                // This key differs from the one for LAB_DoNotEncryptAll, so the single and "all"
                // variants are separate lookups.
                return ResourceManager.GetString(KeyDerivation.c("0008F6FE3C71C5664E299E28"), resourceCulture);
            }
        }

        public static string LAB_DoNotEncryptAll
        {
            get
            {
                // This key is distinct from LAB_DoNotEncrypt's, so neither label stands in for the
                // other.
                return ResourceManager.GetString(KeyDerivation.c("0008F6FE3C71C5660EBBE09E"), resourceCulture);
            }
        }

        public static string LAB_DoNotTrust
        {
            get
            {
                // This is a fixed-key lookup whose result goes to the caller unchanged.
                return ResourceManager.GetString(KeyDerivation.c("0008F6FE3C71C145B4A5C8"), resourceCulture);
            }
        }

        public static string LAB_DOT_Bckey
        {
            get
            {
                // The getter returns text only and does not build a file name or extension itself.
                return ResourceManager.GetString(KeyDerivation.c("1145F8F6FC91B618148534830883E3"), resourceCulture);
            }
        }

        public static string LAB_Download
        {
            get
            {
                // This key differs from the keys of the other download labels that follow.
                return ResourceManager.GetString(KeyDerivation.c("0A745EA35F067BE0"), resourceCulture);
            }
        }

        public static string LAB_DownloadBcClassic
        {
            get
            {
                // The getter returns label text and starts no download.
                return ResourceManager.GetString(KeyDerivation.c("0A745EA35F067BE026C6DE11E12F5A67E77B468342EC6762BD"), resourceCulture);
            }
        }

        public static string LAB_DownloadComplete
        {
            get
            {
                // Each read performs the lookup again with the current resourceCulture.
                return ResourceManager.GetString(KeyDerivation.c("021B30D1362FBCD6465A6DACF74E5BA9"), resourceCulture);
            }
        }

        public static string LAB_Downloaded_LOWCASE
        {
            get
            {
                // No lower-casing is done here. The text is what this key yields.
                return ResourceManager.GetString(KeyDerivation.c("759D9FBB99B2A4EDD9B514"), resourceCulture);
            }
        }

        public static string LAB_DownloadError
        {
            get
            {
                // Any exception raised by the lookup escapes this getter unhandled.
                return ResourceManager.GetString(KeyDerivation.c("F01DAED3CFB4444A26F75B968185F3FAC093"), resourceCulture);
            }
        }

        public static string LAB_Downloading
        {
            get
            {
                // This is an uncached fixed-key lookup.
                return ResourceManager.GetString(KeyDerivation.c("332F1372C2A8E99871D3EEA91F55"), resourceCulture);
            }
        }

        public static string LAB_DownloadNewlyAvailableUpdatesInBackground
        {
            get
            {
                // The two literals are joined at compile time into one constant, so only one
                // KeyDerivation.c call happens per read.
                return ResourceManager.GetString(KeyDerivation.c("0A745EA35F067BE09FFD0120382A73E53A37A4BEE3BDAC593F250EDACE29C34BA697E1CE40A" +
                        "21EE5"), resourceCulture);
            }
        }

        public static string LAB_DownloadSelectedItems
        {
            get
            {
                // This key differs from the one for LAB_Download, so this label is not
                // LAB_Download's text with anything added at runtime.
                return ResourceManager.GetString(KeyDerivation.c("0A745EA35F067BE08419E36A75233E4B568CAB647726FE2DBF4DE1"), resourceCulture);
            }
        }

        public static string LAB_DownloadViaDropboxSmartSync
        {
            get
            {
                // This is a fixed-key lookup returned unchanged, and the getter performs no sync
                // action.
                return ResourceManager.GetString(KeyDerivation.c("741271110DEFC07E49AFCCEA8609BB80FBDBB035C9DC1335E6CE12F2D0551DFF6BFE"), resourceCulture);
            }
        }

        public static string LAB_DoYouWantToDownloadTheFileX
        {
            get
            {
                // The wrapped literal is one compile-time constant. The text is returned
                // unformatted, so the caller supplies any file name.
                return ResourceManager.GetString(KeyDerivation.c("BE57057BE8A8604188438DD5CA89CFBE8A47AB8791C3F69AC896157B36FC933E4D80D09DBFA2C" +
                        "98A1"), resourceCulture);
            }
        }

        public static string LAB_DoYouWantToUploadYourPhotosToX
        {
            get
            {
                // The literal is joined at compile time, and no destination name is substituted in
                // the getter.
                return ResourceManager.GetString(KeyDerivation.c("BE57057BE8A8604188438DD5CA89CFBEB50991BE0531EEE12CBF4CFBDBD3F06BDCCC52FA8C4A" +
                        "616D"), resourceCulture);
            }
        }

        public static string LAB_DPI
        {
            get
            {
                // This getter has the same shape as every other property here: a constant literal,
                // KeyDerivation.c, the shared resourceCulture, then GetString, with the result
                // returned as is.
                return ResourceManager.GetString(KeyDerivation.c("13A63FE0B78F"), resourceCulture);
            }
        }
    }
}
