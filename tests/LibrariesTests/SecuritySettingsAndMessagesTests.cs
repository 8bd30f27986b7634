/*
 * Checks how security settings and queue messages are serialized. Provider JSON is read into an
 * AuthProviderBaseModel whose Settings subtype is chosen by the scheme, and the model's name is
 * HTML-encoded when written back out. Masked secrets in incoming settings are replaced by stored
 * ones. The OpenID response mode and type mappers convert between enums and protocol strings.
 * Queue messages round-trip through MessagePack and through both Newtonsoft and System.Text.Json.
 */
using System;
using AI.Enterprise.Security.Entities;
using AI.Enterprise.Security.Mappers;
using AI.Enterprise.Security.Model;
using AI.Enterprise.Security.Queue;
using AI.Enterprise.Security.Settings;
using MessagePack;
using Messages.DataContracts.Enums;
using Messages.DataContracts.Queue;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;

namespace LibrariesTests
{
    public class SecuritySettingsAndMessagesTests
    {
        [Fact]
        public void ProviderSettingsAreReadByScheme()
        {
            // With scheme OpenId, the nested settings object is read as OpenIdSettings; the name
            // is stored as given, markup included.
            var openId = JsonConvert.DeserializeObject<AuthProviderBaseModel>(
                "{ \"name\": \"<b>SSO</b>\", \"scheme\": \"OpenId\", \"enabled\": true, " +
                "\"settings\": { \"Authority\": \"http://localhost\", \"ResponseMode\": \"FormPost\" }, " +
                "\"userMappings\": [ { \"field\": \"Login\", \"value\": \"sub\" } ], \"roleMappings\": [ { \"field\": \"group\", \"values\": [\"a\"] } ] }");
            // PascalCase keys such as "Scheme" and "Settings" are accepted as well as camelCase
            // ones.
            var saml = JsonConvert.DeserializeObject<AuthProviderBaseModel>("{ \"Scheme\": \"Saml2\", \"Settings\": { \"Issuer\": \"me\" } }");
            var ldap = JsonConvert.DeserializeObject<AuthProviderBaseModel>("{ \"scheme\": \"Ldap\", \"settings\": { \"Port\": 389 } }");

            var openIdSettings = Assert.IsType<OpenIdSettings>(openId.Settings);
            Assert.Equal(("<b>SSO</b>", true, OpenIdResponseMode.FormPost), (openId.Name, openId.Enabled, openIdSettings.ResponseMode));
            Assert.Equal(UserMappingField.Login, openId.UserMappings[0].Field);
            Assert.Equal("a", openId.RoleMappings[0].Values[0]);
            Assert.Equal("me", Assert.IsType<Saml2Settings>(saml.Settings).Issuer);
            Assert.Equal(389, Assert.IsType<LdapSettings>(ldap.Settings).Port);
            Assert.Null(JsonConvert.DeserializeObject<AuthProviderBaseModel>("{ \"scheme\": \"AD\", \"settings\": { \"Port\": 389 } }").Settings);
            // JSON with no scheme deserializes to a null model, not to a model with defaults.
            Assert.Null(JsonConvert.DeserializeObject<AuthProviderBaseModel>("{ \"name\": \"no scheme\" }"));
            Assert.Throws<JsonException>(() => JsonConvert.DeserializeObject<AuthProviderBaseModel>("{ \"scheme\": \"Kerberos\" }"));
            // Output is HTML-encoded: "<b>SSO</b>" is written as "&lt;b&gt;SSO&lt;/b&gt;", even
            // though reading left it raw.
            Assert.Equal("&lt;b&gt;SSO&lt;/b&gt;", (string)JObject.Parse(JsonConvert.SerializeObject(openId))["name"]);
        }

        [Fact]
        public void UnsealCredentialsRestoresMaskedSecrets()
        {
            var stored = new OpenIdSettings { ClientSecret = "real" };

            // The "*****" mask is replaced by the stored secret, a new value is kept as sent, a
            // null stored object leaves the mask in place, and null incoming settings give null.
            Assert.Equal("real", new OpenIdSettings { ClientSecret = "*****" }.UnsealCredentials(stored).ClientSecret);
            Assert.Equal("new", new OpenIdSettings { ClientSecret = "new" }.UnsealCredentials(stored).ClientSecret);
            Assert.Equal("*****", new OpenIdSettings { ClientSecret = "*****" }.UnsealCredentials(null).ClientSecret);
            Assert.Null(((OpenIdSettings)null).UnsealCredentials(stored));
            // The same rule covers the SAML signing certificate password and the LDAP root user
            // password.
            Assert.Equal("pfx", new Saml2Settings { SigningCertificatePassword = "*****" }.UnsealCredentials(new Saml2Settings { SigningCertificatePassword = "pfx" }).SigningCertificatePassword);
            Assert.Equal("root", new LdapSettings { RootUserPassword = "*****" }.UnsealCredentials(new LdapSettings { RootUserPassword = "root" }).RootUserPassword);
        }

        [Fact]
        public void OpenIdModesAndTypesMapBothWays()
        {
            // Every defined mode and type must survive the trip to its protocol string and back.
            foreach (OpenIdResponseMode mode in Enum.GetValues(typeof(OpenIdResponseMode)))
                Assert.Equal(mode, OpenIdResponseModeMapper.MapResponseMode(OpenIdResponseModeMapper.MapResponseMode(mode)));
            foreach (OpenIdResponseType type in Enum.GetValues(typeof(OpenIdResponseType)))
                Assert.Equal(type, OpenIdResponseTypeMapper.MapResponseType(OpenIdResponseTypeMapper.MapResponseType(type)));
            Assert.Equal("form_post", OpenIdResponseModeMapper.MapResponseMode(OpenIdResponseMode.FormPost));
            // Parsing is case-sensitive: "FORM_POST" does not match "form_post" and falls back to
            // Query.
            Assert.Equal(OpenIdResponseMode.Query, OpenIdResponseModeMapper.MapResponseMode("FORM_POST"));
            // "id_token code" parses to Code, and the undefined value 99 is written as "code".
            Assert.Equal(OpenIdResponseType.Code, OpenIdResponseTypeMapper.MapResponseType("id_token code"));
            Assert.Equal("code", OpenIdResponseTypeMapper.MapResponseType((OpenIdResponseType)99));
        }

        [Fact]
        public void QueueMessagesPackWithTheirIdAtKeyZero()
        {
            var message = new MembersPermissionChangeMessage(Guid.NewGuid(),
                new[] { new UserPermissionAction(Guid.NewGuid(), PermissionAction.Remove) }, PermissionType.ManageScan);

            byte[] packed = MessagePackSerializer.Serialize(message);
            var back = MessagePackSerializer.Deserialize<MembersPermissionChangeMessage>(packed);
            // ConvertToJson exposes the packed layout as an array, so element 0 is the value at
            // integer key 0, which must be the message Id.
            var array = JArray.Parse(MessagePackSerializer.ConvertToJson(packed));
            var cache = MessagePackSerializer.Deserialize<CacheResetMessage>(MessagePackSerializer.Serialize(new CacheResetMessage(new[] { "roles" })));

            Assert.Equal(message.Id.ToString(), (string)array[0]);
            Assert.Equal((message.Id, message.ProjectId, PermissionType.ManageScan), (back.Id, back.ProjectId, back.PermissionType));
            Assert.Equal(PermissionAction.Remove, back.UserActions[0].Action);
            Assert.Equal(new[] { "roles" }, cache.CacheKeys);
            // Each message gets a new Id when constructed, even when built from the same user id.
            Assert.NotEqual(new UserCreatedMessage(Guid.Empty).Id, new UserCreatedMessage(Guid.Empty).Id);
        }

        [Fact]
        public void QueueMessagesRoundTripAsJson()
        {
            var refresh = new TokenRefreshMessage(Guid.NewGuid(), "token");
            var blocked = new UserBlockedMessage(Guid.NewGuid());

            // The result is held as BroadcastMessage to show that Id can be read through the base
            // type after Newtonsoft deserialization.
            BroadcastMessage refreshBack = JsonConvert.DeserializeObject<TokenRefreshMessage>(JsonConvert.SerializeObject(refresh));
            // System.Text.Json must also restore both Id and UserId.
            var blockedBack = System.Text.Json.JsonSerializer.Deserialize<UserBlockedMessage>(System.Text.Json.JsonSerializer.Serialize(blocked));
            var members = new MembersPermissionChangeMessage(Guid.NewGuid(),
                new[] { new UserPermissionAction(Guid.NewGuid(), PermissionAction.Remove) }, PermissionType.ManageScan);
            var membersBack = JsonConvert.DeserializeObject<MembersPermissionChangeMessage>(JsonConvert.SerializeObject(members));

            Assert.Equal(refresh.Id, refreshBack.Id);
            Assert.Equal("token", ((TokenRefreshMessage)refreshBack).Token);
            Assert.Equal((blocked.Id, blocked.UserId), (blockedBack.Id, blockedBack.UserId));
            // Assert.Single also checks that the JSON round trip did not duplicate the action
            // list.
            Assert.Equal(members.UserActions[0].UserId, Assert.Single(membersBack.UserActions).UserId);
        }
    }
}
